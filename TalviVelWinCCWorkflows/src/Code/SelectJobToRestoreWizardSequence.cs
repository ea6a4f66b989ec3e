/*
 * Builds a two-step page sequence, SelectJobFromVault followed by DownloadJob, stored by full type
 * name.
 */
using TalviVel.UI.Shared.Resources;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.WinCC.Workflows.Pages;

namespace TalviVel.WinCC.Workflows.Code
{
    public class SelectJobToRestoreWizardSequence : BaseWizardSequence
    {
        public SelectJobToRestoreWizardSequence()
        {
            AddLast(typeof(SelectJobFromVault).FullName);
            AddLast(typeof(DownloadJob).FullName);
        }
    }
}
