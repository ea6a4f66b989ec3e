/*
 * Selection item for a bare metal restore source. It refuses the Excluded selection type and
 * selects everything under the bare metal restore root, non-recursively, with "*" as the name. The
 * collection's ToSoapObject leaves out items with that root start location.
 */
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
  public class BareMetalRestoreBackupSelectionItem : NormalBackupSelectionItem
  {
    public BareMetalRestoreBackupSelectionItem(SelectionItemType selectionItemType)
    {
      if(selectionItemType == SelectionItemType.Excluded)
      {
        throw new BackupSelectionItemBusinessException(BackupSelectionItemBusinessException.ReasonType.CannotExcludeBMR);
      }
      DisplayContainer = Enumerators.DataSourceType_BMR;
      DisplayName = string.Empty;
      StartLocation = BareMetalRestoreBrowseTree.RootId;
      ContainerFilter = string.Empty;
      InternalName = "*";
      Recursive = false;
    }
  }
}
