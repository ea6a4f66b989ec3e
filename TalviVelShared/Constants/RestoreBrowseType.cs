namespace TalviVel.Shared.Constants
{
    public enum RestoreBrowseType
    {
        GetAllDatabases,
        RestoreOnlyImage,
        RestoreOnlyImageViaCatalog,
        VSphere,
        WRITER
    }
}
