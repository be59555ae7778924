namespace com.evrivo.lib.parametrages.Commons.Enums
{
    /// <summary>
    /// Affichage d'un champ paramétrable dans le composant front.
    /// </summary>
    public enum EParameterDisplayType
    {
        /// <summary>Affichage par défaut.</summary>
        Default
    }
}
