using System;

namespace com.evrivo.lib.parametrages.Commons.Attributes
{
    /// <summary>
    /// Marque un champ obligatoire.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ParameterRequiredAttribute : Attribute
    {
    }
}
