using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
  /// <summary>
  /// Bare metal recovery of a Linux agent, selected under its own root.
  /// </summary>
  public class LinuxBareMetalRestoreBackupSelectionItem : BareMetalRestoreBackupSelectionItem
  {
    public LinuxBareMetalRestoreBackupSelectionItem(SelectionItemType selectionItemType)
      : base(selectionItemType)
    {
      StartLocation = BareMetalRestoreBrowseTree.LinuxRootId;
    }
  }
}
