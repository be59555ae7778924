using System;

namespace com.evrivo.lib.parametrages.Commons.Exceptions
{
    /// <summary>
    /// Levée quand un champ unique existe déjà.
    /// </summary>
    public class ParametrableUniqueFieldException : Exception
    {
        /// <summary>
        /// Raised only when every field of one unique group matches another record.
        /// </summary>
        public ParametrableUniqueFieldException(string message) : base(message)
        {
        }
    }
}
