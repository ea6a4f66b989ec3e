/*
 * Lists the virtual machines in a safeset's catalog for a file-and-folder share, and saves the
 * chosen items into the restore options. The page shows only when the restore mode is FileFolders
 * and the vSphere job supports single VM mount. Activating binds the view model kept on the
 * session, subscribes to its PropertyChanged and ExceptionCaught events, loads root nodes if none
 * are listed yet and rebuilds the grid columns when the view model's flag asks for it. Navigating
 * detaches both handlers, so every activation must be followed by a navigation. Next is enabled
 * only while at least one item is selected for restore.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using MessageBox = System.Windows.MessageBox;

using Microsoft.Win32;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.Workflows.Code;

namespace TalviVel.WinCC.Workflows.VRARestoreWizardPages
{
	/// <summary>
	/// Interaction logic for VMShareCatalogBrowse.xaml
	/// </summary>
	public partial class VMShareCatalogBrowse : VRAWizardPage
	{
		/// <summary>
		/// Backs CanProceed. It is false until updateNextButton finds a selected item, and is reset
		/// to false when the view model reports an exception.
		/// </summary>
		bool canProceed;
		private VMShareCatalogBrowseViewModel vmShareCatalogBrowseViewModel;

		/// <summary>
		/// Initializes a new instance of the <see cref="VMShareCatalogBrowse"/> class.
		/// </summary>
        public VMShareCatalogBrowse(IWizardSession wizardSession)
            : base(wizardSession)
		{
			this.InitializeComponent();
			canProceed = false;

		}

		public override void Activating(Direction direction)
		{
            // The view model lives on the session, so loaded VMs and selections survive leaving
            // the page and coming back.
            vmShareCatalogBrowseViewModel = restoreWizardSession.VMShareCatalogBrowseViewModel;
            this.DataContext = restoreWizardSession.VMShareCatalogBrowseViewModel;
            // Detached again in Navigating; without that, each return to the page would add
            // another subscription.
            vmShareCatalogBrowseViewModel.PropertyChanged += vmShareCatalogBrowseViewModel_PropertyChanged;
            vmShareCatalogBrowseViewModel.ExceptionCaught += CatalogBrowseViewModel_ExceptionCaught;

            // Runs before loading, so a selection kept from an earlier visit enables Next at once.
            updateNextButton();

            uint safeSetId = Convert.ToUInt32(restoreWizardSession.VRASelectSafesetViewModel.SelectedSafesetId);
            VSphereRestoreMode vsphereRestoreMode = ((VSphereRestoreOptions)restoreWizardSession.RestoreOptions).RestoreMode;

            // Root nodes are loaded only when no VMs are listed yet, so returning to the page
            // keeps the earlier list.
            if (vmShareCatalogBrowseViewModel.AvailableVMs.Count == 0)
            {
                vmShareCatalogBrowseViewModel.LoadRootNodes(restoreWizardSession.Job, safeSetId, restoreWizardSession.RestoreOptions);
            }

            // After the columns are built for the current restore mode the flag is cleared, so
            // they are rebuilt only when the view model sets it again.
            if (vmShareCatalogBrowseViewModel.MatchSelectionGridToRestoreMode)
            {
                ViewHelper.CreateGridView(VMList, ViewFactory.GetCatalogBrowseViewColumns(vsphereRestoreMode));
                vmShareCatalogBrowseViewModel.MatchSelectionGridToRestoreMode = false;
            }

            labelCatalogBrowse.Content = Messages.CatalogBrowseItemHeader_GR_VM;
			base.Activating(direction);
			
		}

        /// <summary>
		/// Keeps a column from being resized below its minimum width.
		/// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Needed for event handling")]
		private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
		{
			// A column dragged narrower than 40 pixels is set back to 40.
			int maxSize = 40;
			GridViewColumnHeader header = (e.OriginalSource as Thumb).TemplatedParent as GridViewColumnHeader;

			if (header != null && header.Column.ActualWidth < maxSize)
				header.Column.Width = maxSize;
		}

        /// <summary>
        /// Chooses the error text. LoadDataFailed is the default; a specific message is used when
        /// the exception's exact type is CatalogBrowsingBusinessException and its reason is
        /// RequestFailed or RemoteFileMissing. Derived exception types and other reasons keep the
        /// default.
        /// </summary>
        void CatalogBrowseViewModel_ExceptionCaught(object sender, ViewModelEventArgs e)
        {
            // Can not select anything to proceed
            canProceed = false;

            string message = SharedResource.LoadDataFailed;

            if (e.ViewModelException != null && e.ViewModelException.GetType() == typeof(CatalogBrowsingBusinessException))
            {
                CatalogBrowsingBusinessException businessException = (CatalogBrowsingBusinessException)e.ViewModelException;

                switch (businessException.Reason)
                {
                    case CatalogBrowsingBusinessException.ReasonType.RequestFailed:
                        message = Messages.BrowseCatalogFailed;
                        break;

                    case CatalogBrowsingBusinessException.ReasonType.RemoteFileMissing:
                        message = Messages.CatalogFileMissing;
                        break;
                }
            }
            MessageBox.Show(message, Messages.MessageBoxErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public override string DisplayName
        {
            get { return Messages.DisplayNameCatalogBrowse; }
        }
        public override string DisplayDescription
        {
            get { return Messages.DisplayNameCatalogBrowse; }
        }

        /// <summary>
        /// The page is hidden unless both conditions hold: the restore mode is FileFolders, and the
        /// job, cast to VSphereJob, supports single VM mount. For example, FileFolders on a job
        /// without that support hides the page.
        /// </summary>
        public override bool Hidden
        {
            get
            {
                return !(((VSphereRestoreOptions)restoreWizardSession.RestoreOptions).RestoreMode == VSphereRestoreMode.FileFolders &&
                    ((VSphereJob)restoreWizardSession.Job).SupportSingleVMMount());
            }
        }

        public override int HelpTopicID
        {
            get { return HelpIdConverter.ConvertHelpResourceToID(TalviVel.WinCC.UserControls.Resources.ContextSensitiveHelpTopics.CatalogBrowse); }
        }

        /// <summary>
        /// Next is allowed while RestoreSelectedItems holds at least one entry;
        /// CanNavigationChanged is then raised for the Next command.
        /// </summary>
        private void updateNextButton()
        {
            canProceed = vmShareCatalogBrowseViewModel.RestoreSelectedItems.Count > 0;
            CanNavigationChanged(this, ActionCommand.Next);
        }

        /// <summary>
        /// Only changes to SelectedVM re-evaluate the Next button; other property changes are
        /// ignored.
        /// </summary>
        private void vmShareCatalogBrowseViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedVM")
            {
                updateNextButton();
            }
        }

        /// <summary>
		/// Gets a value indicating whether can proceed.
		/// </summary>
		/// <value><c>true</c> if [can proceed]; otherwise, <c>false</c>.</value>
		public override bool CanProceed
		{
			get
			{
                return canProceed;
			}
		}

        /// <summary>
        /// Handlers are detached in both directions, but the selection is written into the restore
        /// options only when moving forward.
        /// </summary>
        public override void Navigating(Direction direction, CancelEventArgs e)
		{
            vmShareCatalogBrowseViewModel.PropertyChanged -= vmShareCatalogBrowseViewModel_PropertyChanged;
            vmShareCatalogBrowseViewModel.ExceptionCaught -= CatalogBrowseViewModel_ExceptionCaught;

			if (direction == Direction.Forward)
			{
                ValidateSaveData.SaveRestoreSelectionItems(restoreWizardSession.RestoreOptions, vmShareCatalogBrowseViewModel);

			}

		}

	}
}
