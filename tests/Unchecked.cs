using com.evrivo.lib.parametrages.Commons.Attributes;
using com.evrivo.lib.parametrages.Commons.Interfaces;

namespace Tests
{
    /// <summary>
    /// Entité supprimable dont aucun DataChecker n'est enregistré.
    /// </summary>
    [ParameterDelete]
    public class Unchecked : IParametrable
    {
        /// <summary>
        /// Has ParameterDelete and no registered IDataChecker&lt;Unchecked&gt;, so deletion fails
        /// with a configuration error.
        /// </summary>
        public string Id { get; set; }
    }
}
