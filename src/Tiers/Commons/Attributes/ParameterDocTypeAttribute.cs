using System;

namespace com.evrivo.lib.parametrages.Commons.Attributes
{
    /// <summary>
    /// Types de documents acceptés par un champ.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ParameterDocTypeAttribute : Attribute
    {
        /// <summary>
        /// Types are kept as given. When a field has no ParameterDocType, the header reports "*".
        /// </summary>
        public ParameterDocTypeAttribute(params string[] types)
        {
            Types = types;
        }

        public string[] Types { get; }
    }
}
