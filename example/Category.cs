using com.evrivo.lib.parametrages.Commons.Attributes;
using com.evrivo.lib.parametrages.Commons.Interfaces;

namespace Example
{
    /// <summary>
    /// Catégorie de produits : ni ajout ni suppression depuis le paramétrage.
    /// </summary>
    [ParameterHierarchy("Example.Product", nameof(Product.CategoryId))]
    public class Category : IParametrable
    {
        /// <summary>
        /// Without ParameterAdd or ParameterDelete the service refuses adds and deletes here.
        /// Product.CategoryId holds this Id.
        /// </summary>
        public string Id { get; set; }

        [ParameterEdit(DisplayName = "Libellé")]
        [ParameterRequired]
        public string Label { get; set; }
    }
}
