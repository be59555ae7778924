namespace com.evrivo.lib.parametrages.Commons.Enums
{
    /// <summary>
    /// Nature d'un champ paramétrable.
    /// </summary>
    public enum EParameterType
    {
        /// <summary>Champ simple.</summary>
        Default,
        /// <summary>Lien vers un enregistrement d'une autre entité.</summary>
        ExternalItem,
        /// <summary>Liens vers des enregistrements d'une autre entité.</summary>
        ExternalItemList
    }
}
