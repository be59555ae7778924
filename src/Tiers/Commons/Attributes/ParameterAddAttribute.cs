using System;

namespace com.evrivo.lib.parametrages.Commons.Attributes
{
    /// <summary>
    /// Autorise l'ajout d'enregistrements à l'entité.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ParameterAddAttribute : Attribute
    {
    }
}
