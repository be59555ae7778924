using System;

namespace com.evrivo.lib.parametrages.Commons.Exceptions
{
    /// <summary>
    /// Levée quand une entité n'est pas configurée pour l'opération demandée.
    /// </summary>
    public class ParametrableConfigurationException : Exception
    {
        /// <summary>
        /// Also raised for unknown names, missing Add or Delete rights, and a missing checker.
        /// </summary>
        public ParametrableConfigurationException(string message) : base(message)
        {
        }
    }
}
