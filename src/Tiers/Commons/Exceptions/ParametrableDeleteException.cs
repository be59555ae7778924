using System;

namespace com.evrivo.lib.parametrages.Commons.Exceptions
{
    /// <summary>
    /// Levée quand l'élément ne peut pas être supprimé.
    /// </summary>
    public class ParametrableDeleteException : Exception
    {
        /// <summary>
        /// Raised when the entity's checker lists the Id, as for a product in stock.
        /// </summary>
        public ParametrableDeleteException(string message) : base(message)
        {
        }
    }
}
