/*
 * Whether a selection item is Included (0, the default) or Excluded (1).
 */
namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
    public enum SelectionItemType
    {
        Included,
        Excluded
    }
}
