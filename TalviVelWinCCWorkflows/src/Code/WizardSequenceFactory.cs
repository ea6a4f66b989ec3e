using System.Collections.Generic;
using TalviVel.Shared.Constants;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Gives the page sequence of a wizard model. The pages of a plugin are placed after the
    /// safeset page; a mount without a job starts by picking the job from a vault.
    /// </summary>
    public class WizardSequenceFactory
    {
        public BaseWizardSequence GetWizardSequence(WinCCWizardModel model)
        {
            if (model.WizType == WizardType.SelectJobToRestore)
            {
                return new SelectJobToRestoreWizardSequence();
            }
            RestoreWizardSequence sequence = new RestoreWizardSequence(model);
            List<string> pages = new List<string> { typeof(Pages.DownloadCatalogs).FullName };
            switch (model.Plugin)
            {
                case JobTypeName.SqlServer:
                case JobTypeName.SqlServer2012:
                    pages.Add(typeof(Pages.SelectDatabases).FullName);
                    pages.Add(typeof(Pages.DestinationDatabase).FullName);
                    break;
                case JobTypeName.VolumeImage:
                    pages.Add(typeof(Pages.SelectVolumesForMount).FullName);
                    break;
            }
            sequence.AddAfter(sequence.Find(typeof(Pages.SelectSafeset).FullName), pages.ToArray());
            if (model.Job == null)
            {
                sequence.AddFirst(typeof(Pages.DownloadJob).FullName);
                sequence.AddFirst(typeof(Pages.SelectJobFromVault).FullName);
            }
            return sequence;
        }
    }
}
