using System;

namespace com.evrivo.lib.parametrages.Commons.Attributes
{
    /// <summary>
    /// Déclare une entité enfant et sa clé étrangère vers l'entité marquée.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ParameterHierarchyAttribute : Attribute
    {
        /// <summary>
        /// typeName is the child's full type name, and foreignKey is the child property holding
        /// this entity's Id. The header keys ChildsData by typeName.
        /// </summary>
        public ParameterHierarchyAttribute(string typeName, string foreignKey)
        {
            TypeName = typeName;
            ForeignKey = foreignKey;
        }

        public string TypeName { get; }

        public string ForeignKey { get; }
    }
}
