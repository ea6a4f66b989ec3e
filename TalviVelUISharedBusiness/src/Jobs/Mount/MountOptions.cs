/*
 * Holds the mount settings for a job: an idle timeout that raises a change notification when it
 * changes, and a fixed MountSelectionItem created with the object. The timeout starts at
 * DEFAULT_MOUNT_IDLE_TIME; the constants give its minimum and maximum.
 */
using TalviVel.UI.Shared.Business.Jobs.Restore;
using System;

namespace TalviVel.UI.Shared.Business.Jobs.Mount {
    [Serializable]
    public class MountOptions : BusinessObject {
        public MountOptions()
            : base() {
        }

        public uint MountTimeout {
            get { return mountTimeout; }
            // Stores any uint; a notification is raised only when the value differs.
            set {
                if (mountTimeout != value) {
                    mountTimeout = value;
                    NotifyPropertyChanged("MountTimeout");
                }
            }
        }

        public MountSelectionItem MountSelectionItem {
            get { return mountSelectionItem; }
        }

        public const uint MININUM_MOUNT_IDLE_TIME = 2;
        public const uint MAXIMUM_MOUNT_IDLE_TIME = 180;
        public const uint DEFAULT_MOUNT_IDLE_TIME = 5;

        private uint mountTimeout = DEFAULT_MOUNT_IDLE_TIME;
        private MountSelectionItem mountSelectionItem = new MountSelectionItem();

    }
}
