using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.UI.Shared.Resources;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;
using System;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace TalviVel.WinCC.Workflows.VRARestoreWizardPages
{
    /// <summary>
    /// Interaction logic for VMDKDataStore
    /// </summary>
    public partial class VMDKDataStore : VRAWizardPage
    {
        /// <summary>
        /// False until the view model raises SelectedDataStoreAndFolder, so Proceed starts
        /// disabled.
        /// </summary>
        private bool canProceed;

        /// <summary>
        /// Remembers the last sorted header and direction so a second click on the same header
        /// reverses the order.
        /// </summary>
        public GridViewColumnHeader _lastHeaderClicked = null;
        public ListSortDirection _lastDirection = ListSortDirection.Ascending;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="wizardSession"></param>
        public VMDKDataStore(IWizardSession wizardSession) : base(wizardSession)
        {
            InitializeComponent();
            canProceed = false;
            // handledEventsToo is true so column resize drags are seen even after the header marks
            // them handled.
            FoldersListView.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(Thumb_DragDelta), true);
        }

        #region Methods
        /// <summary>
        /// Activating
        /// </summary>
        /// <param name="direction"></param>
        public override void Activating(Direction direction)
        {
            base.Activating(direction);
            DataContext = restoreWizardSession.VMDKDataStoreViewModel;
            // Subscribed on every activation; Navigating removes both handlers so they never
            // accumulate across visits.
            restoreWizardSession.VMDKDataStoreViewModel.PropertyChanged += VMDKDataStoreViewModel_PropertyChanged;
            restoreWizardSession.VMDKDataStoreViewModel.ExceptionCaught += VMDKDataStoreViewModel_ExceptionCaught;
        }

        /// <summary>
        /// Navigating
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="e"></param>
        public override void Navigating(Direction direction, CancelEventArgs e)
        {
            restoreWizardSession.VMDKDataStoreViewModel.PropertyChanged -= VMDKDataStoreViewModel_PropertyChanged;
            restoreWizardSession.VMDKDataStoreViewModel.ExceptionCaught -= VMDKDataStoreViewModel_ExceptionCaught;

            if (direction == Direction.Forward)
            {
                // Datastore and folder are saved only when moving forward.
                ValidateSaveData.SaveVMDKDatastoreAndFolder(restoreWizardSession.RestoreOptions, restoreWizardSession.VMDKDataStoreViewModel);             
            }
        }
        #endregion

        /// <summary>
        /// IsPageHidden - Indicates whether the page should be displayed
        /// </summary>
        public override bool Hidden
        {
            get
            {
                // A direct cast result; a non-vSphere options object throws here instead of hiding
                // the page.
                if ((restoreWizardSession.RestoreOptions as VSphereRestoreOptions).RestoreMode != VSphereRestoreMode.VirtualDiskFiles)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Indicates whether Proceed button should be enabled for this page.
        /// </summary>
        public override bool CanProceed
        {
            get { return canProceed; }
        }

        /// <summary>
        /// Event handler for when user scrolls through datastores - reset FolderListView back to top.
        /// And set the selected item in the ListView to null.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DatastoreListBox_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Reaching the ScrollViewer depends on the ListView template; if the template is
            // absent or differs, scrolling is skipped silently.
            try
            {
                ((VisualTreeHelper.GetChild(FoldersListView, 0) as Decorator).Child as ScrollViewer).ScrollToTop();
            }
            catch (Exception) { }
            // Clears the folder selection so a folder from the previous datastore is not kept.
            this.FoldersListView.SelectedItem = null;
        }

        /// <summary>
        /// Event handler to process the creation of a new folder.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateNewFolderButton_Click(object sender, RoutedEventArgs e)
        {
            // Validation failure leaves the typed name and the current selection unchanged.
            if (!ValidateSaveData.ValidateNewDatastoreFolder(restoreWizardSession.VMDKDataStoreViewModel))
                return;

            FoldersListView.SelectedItem = null;
            // The new folder name becomes the selected folder and the input box is cleared
            // afterwards.
            restoreWizardSession.VMDKDataStoreViewModel.SelectedFolder = restoreWizardSession.VMDKDataStoreViewModel.NewFolder;
            restoreWizardSession.VMDKDataStoreViewModel.NewFolder = string.Empty;
        }

        /// <summary>
        /// The folders are loaded on a pool thread, so the message is shown on the page's thread.
        /// </summary>
        private void VMDKDataStoreViewModel_ExceptionCaught(object sender, ViewModelEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() => MessageBox.Show(Messages.LoadDatastoreFoldersFailed, Messages.MessageBoxErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error)));
        }

        private void VMDKDataStoreViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedDataStoreAndFolder")
            {
                // Once a datastore and folder are reported, Proceed stays enabled for the rest of
                // this page's lifetime.
                canProceed = true;
                CanNavigationChanged(this, ActionCommand.Next);
            }
        }

        /// <summary>
        /// Define HelpTopicID
        /// </summary>
        public override int HelpTopicID
        {
            get { return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.VMDKDataStore); }
        }

        /// <summary>
        /// Event handler to limit column widths on Grid Headers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Column widths are clamped to 40..320; a drag to 500 resets the width to 320.
            const int minWidth = 40;
            const int maxWidth = 320;            

            // Assumes the drag comes from a Thumb; a non-Thumb source makes thumb null here.
            Thumb thumb = e.OriginalSource as Thumb;
            GridViewColumnHeader columnHeader = thumb.TemplatedParent as GridViewColumnHeader;

            if (columnHeader != null)
            {
                if (columnHeader.Column.ActualWidth < minWidth)
                    columnHeader.Column.Width = minWidth;

                if (columnHeader.Column.ActualWidth > maxWidth)
                    columnHeader.Column.Width = maxWidth;
            }
        }

        /// <summary>
        /// results_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void results_Click(object sender, RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;
            // Padding headers fill the space after the last column and are not sortable.
            if (headerClicked != null && headerClicked.Role != GridViewColumnHeaderRole.Padding)
            {
                ListSortDirection direction;
                // On a new header the direction is the opposite of the view model's current
                // SortDirection, so the first click flips the displayed order.
                if (headerClicked != _lastHeaderClicked)
                {
                    // Start sorting ascending the first time
                    direction = ListSortDirection.Ascending;
                    if (restoreWizardSession.VMDKDataStoreViewModel.SortDirection == ListSortDirection.Ascending)
                        // For each new header, display sorted data according to the ViewModel    
                        direction = ListSortDirection.Descending;
                }
                else
                {
                    // Reverse sort direction of clicked column
                    if (_lastDirection == ListSortDirection.Ascending)
                        direction = ListSortDirection.Descending;
                    else
                        direction = ListSortDirection.Ascending;
                }

                // Only SortDirection is passed on; the column name is not used by Sort.
                var sortBy = headerClicked.Column.Header as string;
                Sort(sortBy, direction);

                if (direction == ListSortDirection.Ascending)
                    headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
                else
                    headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;

                // Remove arrow from previously sorted header 
                if (_lastHeaderClicked != null && _lastHeaderClicked != headerClicked)
                {
                    // Only one header shows an arrow at a time.
                    _lastHeaderClicked.Column.HeaderTemplate = null;
                }

                _lastHeaderClicked = headerClicked;
                _lastDirection = direction;
            }
        }

        /// <summary>
        /// The actual sort procedure
        /// </summary>
        /// <param name="sortBy"></param>
        /// <param name="direction"></param>
        private void Sort(string sortBy, ListSortDirection direction)
        {
            restoreWizardSession.VMDKDataStoreViewModel.SortDirection = direction;
        }
    }
}
