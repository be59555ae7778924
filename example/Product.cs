/*
 * Product entity whose attributes describe, for the parameter service, its editable columns, its
 * required and unique fields, its link to Category through CategoryId, and the document types its
 * Notice accepts.
 */
using com.evrivo.lib.parametrages.Commons.Attributes;
using com.evrivo.lib.parametrages.Commons.Enums;
using com.evrivo.lib.parametrages.Commons.Interfaces;

namespace Example
{
    /// <summary>
    /// Produit : ajout et suppression autorisés, nom unique dans sa catégorie.
    /// </summary>
    [ParameterAdd]
    [ParameterDelete]
    public class Product : IParametrable
    {
        public string Id { get; set; }

        /// <summary>
        /// Name and CategoryId share unique group 1, so only the pair must be unique. The tests
        /// expect a second Stylo in fournitures to be refused and a Stylo in mobilier to be stored.
        /// </summary>
        [ParameterEdit(DisplayName = "Nom")]
        [ParameterRequired]
        [ParameterUnique(Group = 1)]
        public string Name { get; set; }

        [ParameterEdit(DisplayName = "Catégorie", EParameterType = EParameterType.ExternalItem,
            EntityAttributeName = nameof(Category), EntityPropertyName = nameof(Example.Category.Label))]
        [ParameterUnique(Group = 1)]
        public string CategoryId { get; set; }

        public Category Category { get; set; }

        [ParameterEdit(DisplayName = "Stock")]
        public int Stock { get; set; }

        [ParameterEdit(DisplayName = "Notice")]
        [ParameterDocType("pdf", "docx")]
        public string Notice { get; set; }
    }
}
