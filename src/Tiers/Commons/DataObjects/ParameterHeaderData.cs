using System.Collections.Generic;
using com.evrivo.lib.parametrages.Commons.Enums;

namespace com.evrivo.lib.parametrages.Commons.DataObjects
{
    /// <summary>
    /// Entête d'une entité pour le composant front.
    /// </summary>
    public class ParameterHeaderData
    {
        /// <summary>
        /// True only when the class carries ParameterAdd. Deletable does the same for
        /// ParameterDelete.
        /// </summary>
        public bool Addable { get; set; }

        public bool Deletable { get; set; }

        public List<ParameterHeaderColumn> EntityHeaders { get; set; } = new List<ParameterHeaderColumn>();

        /// <summary>
        /// Les entités enfants : nom du type et clé étrangère.
        /// </summary>
        public Dictionary<string, string> ChildsData { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Une colonne de l'entête.
        /// </summary>
        public class ParameterHeaderColumn
        {
            public EParameterDisplayType EParameterDisplayType { get; set; }

            public EParameterType EParameterType { get; set; }

            /// <summary>
            /// Name is the DisplayName from ParameterEdit. PropertyName is the C# property behind
            /// it.
            /// </summary>
            public string Name { get; set; }

            public string PropertyName { get; set; }

            public string EntityAttributeName { get; set; }

            /// <summary>
            /// True only for properties marked ParameterRequired.
            /// </summary>
            public bool IsRequired { get; set; }

            /// <summary>
            /// The accepted types joined with commas, e.g. "pdf,docx". It is "*" when the field has
            /// no ParameterDocType.
            /// </summary>
            public string DocTypes { get; set; }
        }
    }
}
