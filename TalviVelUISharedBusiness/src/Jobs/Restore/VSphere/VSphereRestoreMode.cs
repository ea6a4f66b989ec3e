using System;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.VSphere
{
    /// <summary>
    /// What a vSphere restore brings back: whole virtual machines, their disk files, or files and
    /// folders from a shared safeset.
    /// </summary>
    [Serializable]
    public class VSphereRestoreMode : EnumeratedType
    {
        public static readonly VSphereRestoreMode VirtualMachines = new VSphereRestoreMode(VSphereJobRestoreModes.VM);
        public static readonly VSphereRestoreMode VirtualDiskFiles = new VSphereRestoreMode(VSphereJobRestoreModes.VMDK);
        public static readonly VSphereRestoreMode FileFolders = new VSphereRestoreMode(VSphereJobRestoreModes.FILES_FOLDERS);

        private VSphereRestoreMode(VSphereJobRestoreModes mode)
            : base(mode, mode.ToString())
        {
        }

        /// <summary>
        /// The mode as the agent's browse and restore requests name it.
        /// </summary>
        public string VSphereRestoreModes
        {
            get { return OriginalValue; }
        }

        /// <summary>
        /// A rapid recovery runs the virtual machine from the safeset while it is restored.
        /// </summary>
        public bool IsRapidVMRecoveryMode
        {
            get { return VSphereJobRestoreModes.RVMR.Equals(EnumerationValue); }
        }
    }
}
