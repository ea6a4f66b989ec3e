/*
 * The first page of the VRA restore wizard, where the user chooses the restore mode. Activating
 * binds the page to the session's RestoreTypeViewModel and sets the wizard title. When moving
 * forward with a mode that differs from the one stored in the restore options, the page returns
 * the safeset location to the vault default, saves the new mode, clears catalog browse selections,
 * resets the share and option view models, and puts the shared options back to their defaults.
 * Moving forward with an unchanged mode keeps all earlier choices. Returning is allowed only when
 * the session holds a SelectJobViewModel.
 */
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;

using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;
using System;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;

namespace TalviVel.WinCC.Workflows.VRARestoreWizardPages
{
    /// <summary>    
    /// Restore Type
    /// </summary>
    //VRAPaging: Must be VRAWizardPage
    public partial class RestoreType : VRAWizardPage
    {
        private RestoreTypeViewModel restoreTypeViewModel;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wizardSession"></param>
        public RestoreType(IWizardSession wizardSession) : base(wizardSession) { InitializeComponent(); }

        #region Methods
        /// <summary>
        /// Activating
        /// </summary>
        /// <param name="direction"></param>
        public override void Activating(Direction direction)
        {
            base.Activating(direction);
            DataContext = restoreWizardSession.RestoreTypeViewModel;
            restoreTypeViewModel = restoreWizardSession.RestoreTypeViewModel;
            // The title is set on every activation, so it is restored even if another page changed
            // it.
            ParentContainer.Title = Messages.RestoreWizardTitle;
        }

        /// <summary>
        /// Navigating
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="e"></param>
        public override void Navigating(Direction direction, CancelEventArgs e)
        {
            // This compares the mode still stored in RestoreOptions with the newly selected one.
            // It must run before SaveRestoreModeSelectionOption overwrites the stored mode, or it
            // would always see them as equal.
            if (direction == Direction.Forward && restoreWizardSession.VRASelectSafesetViewModel.IsRestoreModeChanged(((VSphereRestoreOptions)restoreWizardSession.RestoreOptions).RestoreMode,
                                                                                                                            restoreWizardSession.RestoreTypeViewModel.SelectedRestoreMode))
            {
                restoreWizardSession.VRASelectSafesetViewModel.SetDefaultAvailableSafesetLocationToVault();
                ValidateSaveData.SaveRestoreModeSelectionOption(restoreWizardSession.RestoreOptions, restoreWizardSession.RestoreTypeViewModel);
                // This runs only after a mode change, so going back and forward with the same mode
                // leaves selections and options untouched.
                ResetViewModels();
                ResetShareOptions();
            }
        }

        private void ResetViewModels()
        {
            var catalogBrowseViewModel = restoreWizardSession.CatalogBrowseViewModel;

            //Resets global variables for VM selection and FinalList. These are Lists that contain all the selected items
            catalogBrowseViewModel.MatchSelectionGridToRestoreMode = true;
            // Selected items and root nodes from the previous mode are cleared so they cannot
            // carry into browsing under the new mode.
            catalogBrowseViewModel.ResetRestoreSelectionItems();
            catalogBrowseViewModel.ResetRootNodes();

            // Both share catalog browse view models are reset, because either may hold state from
            // the previous mode.
            restoreWizardSession.VMDKShareCatalogBrowseViewModel.ResetProperties();
            restoreWizardSession.VMShareCatalogBrowseViewModel.ResetProperties();

            restoreWizardSession.VRAOptionViewModel.ResetProperties();
        }

        private void ResetShareOptions()
        {
            // The defaults are throttling off, logging to file on at Summary level, and a mount
            // timeout of 5.
            restoreWizardSession.RestoreOptions.EnableBandwidthThrottling = false;
            restoreWizardSession.RestoreOptions.LogToFile = true;
            restoreWizardSession.RestoreOptions.LogDetailLevel = TalviVel.UI.Shared.Business.Jobs.Log.LogDetailLevel.Summary;

            var  vraRestoreOptions = restoreWizardSession.RestoreOptions as VSphereRestoreOptions;
            // The timeout is reset only when the options are VSphereRestoreOptions and
            // MountOptions is not null. Otherwise it keeps its current value.
            if (vraRestoreOptions != null && vraRestoreOptions.MountOptions != null)
                restoreWizardSession.RestoreOptions.MountOptions.MountTimeout = 5;
        }

        #endregion


        /// <summary>
        /// Indicates whether Return button should be enabled for this page.
        /// </summary>
        public override bool CanReturn
        {
            get
            {
                // A null SelectJobViewModel leaves the Return button disabled.
                return restoreWizardSession.SelectJobViewModel != null;
            }
        }

        /// <summary>
        /// Define HelpTopicID
        /// </summary>
        public override int HelpTopicID
        {
            get
            {
                return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.VRARestoreType);
            }
        }
    }
}
