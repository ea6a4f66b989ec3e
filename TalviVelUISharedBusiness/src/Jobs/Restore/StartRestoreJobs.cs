/*
 * Groups the global UNC restore options with the restore requests they apply to.
 */
using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Jobs.Restore {
    public class StartRestoreJobs {
        public UNCGlobalRestoreOptions GlobalOptions { get; set; }
        public IEnumerable<RestoreJobRequest> Requests { get; set; }
    }
}
