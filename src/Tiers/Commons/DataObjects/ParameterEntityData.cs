using System.Collections.Generic;

namespace com.evrivo.lib.parametrages.Commons.DataObjects
{
    /// <summary>
    /// Un enregistrement, avec la valeur affichée de ses enregistrements liés.
    /// </summary>
    public class ParameterEntityData<T>
    {
        /// <summary>
        /// False when the entity's IDataChecker lists this Id, e.g. a product still in stock.
        /// </summary>
        public bool CanBeDeleted { get; set; }

        public T Data { get; set; }

        /// <summary>
        /// Valeur affichée de chaque champ externe, par nom de colonne.
        /// </summary>
        public Dictionary<string, string> ForeignData { get; set; }
    }
}
