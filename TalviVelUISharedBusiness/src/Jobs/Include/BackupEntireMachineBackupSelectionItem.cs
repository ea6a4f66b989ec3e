using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
  /// <summary>
  /// The whole machine: every local drive of a file job, or every volume of a volume image job.
  /// It can only be included.
  /// </summary>
  [Serializable]
  public class BackupEntireMachineBackupSelectionItem : NormalBackupSelectionItem
  {
    internal static readonly string LocalJobValidStartLocation = "$" + BackupEntireMachineSelectionPrefix.LocalDrive + "$:\\";
    internal static readonly string VolumeImageValidStartLocation = "$" + BackupEntireMachineSelectionPrefix.backupEntireMachine + "$:\\";

    internal BackupEntireMachineBackupSelectionItem(SelectionItemType selectionItemType, string internalPath)
    {
      if(selectionItemType == SelectionItemType.Excluded)
      {
        throw new BackupSelectionItemBusinessException(BackupSelectionItemBusinessException.ReasonType.CannotExcludeBackupEntireMachine);
      }
      Type = internalPath == VolumeImageValidStartLocation ? BackupSelectionObjectType.VolumeImageVolume : BackupSelectionObjectType.Directory;
      DisplayContainer = Enumerators.DataSourceType_BACKUP_ENTIRE_MACHINE;
      DisplayName = string.Empty;
      StartLocation = internalPath;
      ContainerFilter = string.Empty;
      InternalName = internalPath + "*";
      Recursive = true;
    }

    internal BackupEntireMachineBackupSelectionItem(ObjectSelector objectSelector)
      : base(objectSelector)
    {
      DisplayContainer = Enumerators.DataSourceType_BACKUP_ENTIRE_MACHINE;
    }
  }
}
