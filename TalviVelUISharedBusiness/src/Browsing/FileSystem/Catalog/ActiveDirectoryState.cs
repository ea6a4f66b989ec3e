namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    /// <summary>
    /// Tells whether a catalog holds Active Directory, and if so, whether the server is ready for
    /// it to be recovered.
    /// </summary>
    public enum ActiveDirectoryState
    {
        NotPresent,             // AD not present in the catalog
        PresentAndOnline,       // AD present in the catalog but server is in normal mode
        PresentAndReadyForRecovery // AD present in the catalog ready for recovery
    }
}
