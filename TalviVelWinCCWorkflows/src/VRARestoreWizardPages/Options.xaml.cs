/*
 * Wizard page for restore options: activation binds it to the session's VRAOptionViewModel, and
 * moving forward writes that view model back into RestoreOptions through ValidateSaveData. The
 * page is skipped for vSphere file and folder restores and for SQL restores whose mode isn't SQL.
 */
using System.Windows;
using System.Windows.Controls;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.WinCC.Workflows.Controls;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Business.Jobs.Restore.SQL;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using System.Security.AccessControl;


namespace TalviVel.WinCC.Workflows.VRARestoreWizardPages
{
    /// <summary>
    /// Interaction logic for Options.xaml
    /// </summary>
    public partial class Options : VRAWizardPage
    {
        /// <summary>
        /// Initializes a new instance of the Options class.
        /// </summary>
        public Options(IWizardSession wizardSession)
            : base(wizardSession)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Options are written back when going forward.
        /// </summary>
        public override void Navigating(Direction direction, System.ComponentModel.CancelEventArgs e)
        {
            // Going back writes nothing to RestoreOptions; only forward navigation calls
            // SaveOptions.
            if (direction == Direction.Forward)
            {
                ValidateSaveData.SaveOptions(this.restoreWizardSession.RestoreOptions, this.restoreWizardSession.VRAOptionViewModel);
            }
        }

        public override void Activating(Direction direction)
        {
            // The base activation runs before the data context is set to the session's option view
            // model.
            base.Activating(direction);
            this.DataContext = this.restoreWizardSession.VRAOptionViewModel;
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
            // Types are compared exactly, so a subclass of either options type, or any other type,
            // falls through and the page is shown.
            get
            {
                //set based on restore type

                if (this.restoreWizardSession.RestoreOptions.GetType() == typeof(VSphereRestoreOptions))
                {
                    VSphereRestoreOptions options = this.restoreWizardSession.RestoreOptions as VSphereRestoreOptions;
                    if (options != null && options.RestoreMode == VSphereRestoreMode.FileFolders)
                    {
                        return true;
                    }
                }
                else if (this.restoreWizardSession.RestoreOptions.GetType() == typeof(SQLRestoreOptions))
                {
                    // Any SQL mode other than SQL hides the page; for example a non-SQL
                    // SQLRestoreMode skips straight past it.
                    if (((SQLRestoreOptions)this.restoreWizardSession.RestoreOptions).RestoreMode != SQLRestoreMode.SQL)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public override int HelpTopicID
        {
            get
            {
                return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.Options);
            }
        }

    }
}
