namespace TalviVel.Shared.Constants
{
    public enum BrowseLoadType
    {
        FIRST_PAGE,
        LAST_PAGE,
        LOAD_SUMMARY,
        NEXT_PAGE,
        Preloaded,
        page
    }
}
