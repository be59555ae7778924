using System;

namespace com.evrivo.lib.parametrages.Commons.Exceptions
{
    /// <summary>
    /// Levée sur une erreur interne du service de paramétrage.
    /// </summary>
    public class ParametrableInternalException : Exception
    {
        public ParametrableInternalException(string message) : base(message)
        {
        }
    }
}
