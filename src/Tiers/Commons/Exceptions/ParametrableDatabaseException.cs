using System;

namespace com.evrivo.lib.parametrages.Commons.Exceptions
{
    /// <summary>
    /// Levée quand la base de données refuse une opération.
    /// </summary>
    public class ParametrableDatabaseException : Exception
    {
        /// <summary>
        /// innerException must not be null, because its Message is read for the prefix.
        /// </summary>
        public ParametrableDatabaseException(Exception innerException)
            : base("Erreur de la base de données : " + innerException.Message, innerException)
        {
        }
    }
}
