/*
 * Item kinds TEXT, TEXT_LINK and TEXT_IMAGE; TEXT is 0 and the default.
 */
namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    public enum ItemType
    {
        TEXT,
        TEXT_LINK,
        TEXT_IMAGE
    }
}
