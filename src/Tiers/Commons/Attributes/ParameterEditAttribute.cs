using System;
using com.evrivo.lib.parametrages.Commons.Enums;

namespace com.evrivo.lib.parametrages.Commons.Attributes
{
    /// <summary>
    /// Marque un champ affiché et modifiable dans le composant front.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ParameterEditAttribute : Attribute
    {
        /// <summary>
        /// Le nom de la colonne.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Left unset, both enums stay Default. ExternalItem fields also set EntityAttributeName
        /// and EntityPropertyName, as Product.CategoryId does.
        /// </summary>
        public EParameterType EParameterType { get; set; }

        public EParameterDisplayType EParameterDisplayType { get; set; }

        /// <summary>
        /// Pour un champ externe : la propriété de navigation vers l'enregistrement lié.
        /// </summary>
        public string EntityAttributeName { get; set; }

        /// <summary>
        /// Pour un champ externe : la propriété de l'enregistrement lié à afficher.
        /// </summary>
        public string EntityPropertyName { get; set; }
    }
}
