using System;

namespace com.evrivo.lib.parametrages.Commons.Exceptions
{
    /// <summary>
    /// Levée quand un champ obligatoire n'a pas été saisi.
    /// </summary>
    public class ParametrableRequiredException : Exception
    {
        /// <summary>
        /// An empty string counts as a missing value.
        /// </summary>
        public ParametrableRequiredException(string message) : base(message)
        {
        }
    }
}
