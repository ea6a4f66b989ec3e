using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.VIMG
{
    /// <summary>
    /// A volume of the agent that a volume image can be restored to, with the agent's verdict on
    /// it; a status the agent did not report is -1.
    /// </summary>
    [Serializable]
    public class VIMGTargetRestoreLocation
    {
        public VIMGTargetRestoreLocation(string id, string name, RestoreVolumeDestinationStatus availableStatus, RestoreVolumeDestinationStatus missingStatus, RestoreVolumeDestinationStatus notInFullBackupStatus, string notAvailableReason)
        {
            this.Id = id;
            this.Name = name;
            this.AvailableStatus = availableStatus;
            this.MissingStatus = missingStatus;
            this.NotInFullBackupStatus = notInFullBackupStatus;
            this.NotAvailableReason = notAvailableReason;
        }

        public string Id { get; private set; }

        public string Name { get; private set; }

        public RestoreVolumeDestinationStatus AvailableStatus { get; private set; }

        public RestoreVolumeDestinationStatus MissingStatus { get; private set; }

        public RestoreVolumeDestinationStatus NotInFullBackupStatus { get; private set; }

        public string NotAvailableReason { get; private set; }
    }
}
