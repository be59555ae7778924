using System;

namespace com.evrivo.lib.parametrages.Commons.Attributes
{
    /// <summary>
    /// Autorise la suppression d'enregistrements de l'entité.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ParameterDeleteAttribute : Attribute
    {
    }
}
