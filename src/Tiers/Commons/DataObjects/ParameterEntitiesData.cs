using System.Collections.Generic;

namespace com.evrivo.lib.parametrages.Commons.DataObjects
{
    /// <summary>
    /// Les enregistrements d'une entité pour le composant front.
    /// </summary>
    public class ParameterEntitiesData<T>
    {
        /// <summary>
        /// Starts empty, so an entity with no records gives an empty list rather than null.
        /// </summary>
        public List<ParameterEntityData<T>> Datas { get; set; } = new List<ParameterEntityData<T>>();
    }
}
