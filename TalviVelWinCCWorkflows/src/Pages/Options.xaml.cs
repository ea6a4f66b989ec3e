/*
 * Wizard page for restore options. When the user moves forward, it saves the view model's values
 * into the parent model's RestoreOptions through ValidateSaveData. It then records the log detail
 * level and the bandwidth setting as summary lines. Hidden checks the concrete RestoreOptions
 * type, so the page is skipped for some vSphere and SQL restore modes.
 */
using System.Windows;
using System.ComponentModel;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Business.Jobs.Restore.SQL;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.WinCC.Workflows.Pages
{
    public partial class Options : WizardPage<OptionsViewModel>
    {
        public Options()
        {
            InitializeComponent();
        }
        public override void OnNavigating(Direction direction, CancelEventArgs e)
        {
            if (direction == Direction.Forward)
            {
                // Saving must come first, because both summary lines read back from
                // RestoreOptions. Backward navigation neither saves nor adds lines.
                ValidateSaveData.SaveOptions(Model.ParentModel.RestoreOptions, Model);
                Model.ParentModel.SummaryList.Add(SharedResource.RestoreSummary_LogDetailLevel, ItemType.TEXT, Model.ParentModel.RestoreOptions.LogDetailLevel.LocalizedText);
                // The converter receives the negated throttling flag: with
                // EnableBandwidthThrottling false, it is called with true.
                Model.ParentModel.SummaryList.Add(SharedResource.RestoreSummary_BandwidthSetting, ItemType.TEXT, BandwidthConverter.BaseFormat(!Model.ParentModel.RestoreOptions.EnableBandwidthThrottling));
            }
        }

        public override string DisplayName
        {
            get
            {
                return Messages.DisplayNameOptions;
            }
        }

        public override string DisplayDescription
        {
            get
            {
                return Messages.DisplayNameOptions;
            }
        }

        public override bool Hidden
        {
            get
            {
                // GetType is compared exactly, so a type derived from either options class falls
                // to the final branch and the page shows. For vSphere the page is hidden only in
                // FileFolders mode; for SQL it is hidden in every mode other than SQL.
                if ((this.ParentContainer as WinCCWizard).Model.RestoreOptions.GetType() == typeof(VSphereRestoreOptions))
                {
                    VSphereRestoreOptions vsphereRestoreOptions = (this.ParentContainer as WinCCWizard).Model.RestoreOptions as VSphereRestoreOptions;
                    return (vsphereRestoreOptions != null && vsphereRestoreOptions.RestoreMode == VSphereRestoreMode.FileFolders);
                }
                else if ((this.ParentContainer as WinCCWizard).Model.RestoreOptions.GetType() == typeof(SQLRestoreOptions))
                {
                    return ((this.ParentContainer as WinCCWizard).Model.RestoreOptions as SQLRestoreOptions).RestoreMode != SQLRestoreMode.SQL;
                }
                else
                {
                    return false;
                }
            }
        }

        public override int HelpTopicID
        {
            get
            {
                return HelpIdConverter.ConvertHelpResourceToID(TalviVel.WinCC.UserControls.Resources.ContextSensitiveHelpTopics.Options);
            }
        }
    }
}
