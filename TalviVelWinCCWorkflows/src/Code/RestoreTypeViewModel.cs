/*
 * Holds the restore-mode choice for a restore wizard page, starting at VM. It also reads from the
 * job whether file and folder restore is offered and which description text goes with it. Only
 * SelectedRestoreMode raises a change notification; the two job-derived properties are worked out
 * again on every read.
 */
using System;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.Code
{
    public class RestoreTypeViewModel : ViewModelBase
    {
        private RestoreMode selectedRestoreMode;
        private IJob job;

        public RestoreTypeViewModel(IJob job)
        {
            this.selectedRestoreMode = RestoreMode.VM;
            this.job = job;
        }

        public RestoreMode SelectedRestoreMode
        {
            get
            {
                return this.selectedRestoreMode;
            }
            set
            {
                this.selectedRestoreMode = value;
                this.OnPropertyChanged("SelectedRestoreMode");
            }
        }

        /// <summary>
        /// Reads the job's SupportMount flag. If that read throws, the error is logged and passed
        /// to OnExceptionCaught, and the option is reported as unavailable (false).
        /// </summary>
        public Boolean AllowFileFolderRestore
        {
            get
            {
                Boolean result = false;
                try
                {
                    result = this.job.SupportMount;
                }
                catch (System.Exception ex)
                {
                    LogManager.Logger.Error(ex, "Get allow support file and folder restore feature failed");
                    this.OnExceptionCaught(ex);
                }

                return result;
            }
        }

        public String FileFolderGRDescription
        {
            get
            {
                // The job must implement IVSphereJob or the cast throws. Jobs without single-VM
                // mount get the VMDK message; the others get the VM message.
                if (!((IVSphereJob)this.job).SupportSingleVMMount())
                {
                    return Messages.ui_VRA_GR_Restore_VMDK;
                }
                else
                {
                    return Messages.ui_VRA_GR_Restore_VM;
                }
            }
        }
    }
}
