using System;

namespace com.evrivo.lib.parametrages.Commons.Attributes
{
    /// <summary>
    /// Marque un champ unique : les champs d'un même groupe sont uniques ensemble.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ParameterUniqueAttribute : Attribute
    {
        /// <summary>
        /// Fields with the same Group clash only when all their values match an existing record
        /// together.
        /// </summary>
        public int Group { get; set; }
    }
}
