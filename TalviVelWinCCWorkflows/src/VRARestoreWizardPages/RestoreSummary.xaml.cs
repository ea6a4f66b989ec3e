/*
 * Last page of the restore wizard: each activation builds a new VRARestoreSummaryViewModel from
 * the selected safeset's agent and the session, then sets the Finish button text and the header
 * from the hosting wizard's type and the restore mode. It shows Finish and hides Next, and a click
 * opens a modal SelectionList of the chosen restore items, swapping the help topic around the
 * dialog. Column headers can't be dragged below 40 pixels, and rows in the summary list can't stay
 * selected.
 */
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Panels;
using TalviVel.WinCC.Workflows.Controls;
using System.Windows;
using TalviVel.WinCC.Workflows.Code;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using System.Linq;
using TalviVel.UI.Shared.Business.Jobs.Restore.SQL;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using WizardActionBar = TalviVel.UI.Shared.WizardFramework.UI.Panels.WizardActionBar;

namespace TalviVel.WinCC.Workflows.VRARestoreWizardPages
{
    /// <summary>
    /// Interaction logic for RestoreSummary.xaml
    /// </summary>
    public partial class RestoreSummary : VRAWizardPage
    {
        /// <summary>
        /// Initializes a new instance of the RestoreSummary class.
        /// </summary>
        public RestoreSummary(IWizardSession wizardSession)
            : base(wizardSession)
        {
            InitializeComponent();
            // Passing true for handledEventsToo lets already handled thumb drags still reach
            // Thumb_DragDelta.
            RestoreSummaryView.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(this.Thumb_DragDelta), true);
        }

        public override void Activating(Direction direction)
        {
            base.Activating(direction);
            // A new view model on every activation makes the summary reflect the session's current
            // choices.
            this.DataContext = new VRARestoreSummaryViewModel(restoreWizardSession.VRASelectSafesetViewModel.Agent, restoreWizardSession);
            Window wizard = this.ParentContainer;
            SetTittle(wizard);
            SetAlternateTextForNextButton(wizard);
        }

        /// <summary>
        /// In a VRARestoreWizard, FileFolders mode gets the share text and other modes the run
        /// restore text. In a WinCCWizard the first child of the button bar is taken as the action
        /// bar; any other wizard type is left unchanged.
        /// </summary>
        private void SetTittle(Window wizard)
        {
            if (wizard.GetType() == typeof(VRARestoreWizard))
            {
                VRARestoreWizard w = wizard as VRARestoreWizard;
                // as yields null for non-vSphere options, which the next line would dereference.
                VSphereRestoreOptions options = this.restoreWizardSession.RestoreOptions as VSphereRestoreOptions;
                if (options.RestoreMode == VSphereRestoreMode.FileFolders)
                {
                    w.SetFinishButtonText(ButtonText.RestoreWizard_ShareButtonText);
                }
                else
                {
                    w.SetFinishButtonText(ButtonText.RestoreWizard_RunRestoreButtonText);
                }
            }
            else if (wizard.GetType() == typeof(WinCCWizard))
            {
                WizardActionBar bar = (wizard as WinCCWizard).WizardButtonBar.Children[0] as WizardActionBar;
                bar.SetFinishButtonText(ButtonText.RestoreWizard_RunRestoreButtonText);
            }
        }

        /// <summary>
        /// For a VRARestoreWizard in FileFolders mode the share title and footnote are shown; other
        /// vSphere modes clear the footnote and hide it, which keeps its layout space. Other
        /// wizards only get the restore title, and the footnote keeps whatever it already had.
        /// </summary>
        private void SetAlternateTextForNextButton(Window wizard)
        {
            if (wizard.GetType() == typeof(VRARestoreWizard))
            {
                VSphereRestoreOptions options = this.restoreWizardSession.RestoreOptions as VSphereRestoreOptions;
                if (options.RestoreMode == VSphereRestoreMode.FileFolders)
                {
                    labelSummary.Content = SharedResource.RestoreSummary_ShareTitle;
                    lblFootNote.Content = SharedResource.RestoreSummary_ShareFootNote;
                    lblFootNote.Visibility = Visibility.Visible;
                }
                else
                {
                    labelSummary.Content = SharedResource.RestoreSummary_RestoreTitle;
                    lblFootNote.Content = string.Empty;
                    lblFootNote.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                labelSummary.Content = SharedResource.RestoreSummary_RestoreTitle;
            }
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Same rule as the page constructor's handler: a column dragged below 40 pixels, for
            // example to 30, is set back to 40.
            int minWidth = 40;
            var thumb = e.OriginalSource as Thumb;
            GridViewColumnHeader columnHeader = thumb.TemplatedParent as GridViewColumnHeader;
            if (columnHeader != null && columnHeader.Column.ActualWidth < minWidth)
            {
                // Set to minimum width
                columnHeader.Column.Width = minWidth;
            }
        }

        /// <summary>
        /// Registered with no metadata, so TextMaxWidth defaults to 0.0.
        /// </summary>
        public static readonly DependencyProperty TextMaxWidthProperty = DependencyProperty.Register("TextMaxWidth", typeof(double), typeof(RestoreSummary));

        #region Page Overrides

        /// <summary>
        /// Finish is shown and enabled while Next is hidden and disabled, ending the wizard here.
        /// </summary>
        public override bool CanFinish
        {
            get { return true; }
        }

        public override bool ShowFinish
        {
            get { return true; }
        }

        public override bool CanProceed
        {
            get { return false; }
        }

        public override bool ShowProceed
        {
            get { return false; }
        }

        public override string DisplayName
        {
            get
            {
                return Messages.DisplayNameRestoreSummary;
            }
        }

        public override string DisplayDescription
        {
            get
            {
                return Messages.DisplayNameRestoreSummary;
            }
        }

        public override int HelpTopicID
        {
            get
            {
                return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.RestoreSummary);
            }
        }

        #endregion //Page Overrides

        #region show selection list

        private void ShowSelectionListClick(object sender, RoutedEventArgs e)
        {

            // The query is deferred, so the items are read when the SelectionListViewModel
            // enumerates them.
            IEnumerable<RestoreSelectionItem> selectionItems = from item in this.restoreWizardSession.RestoreOptions.SelectionItems
                                                               select item;
            TalviVel.UI.Shared.Business.EnumeratedType mode;
            // The is check also matches subclasses of VRARestoreWizard; every other host is
            // treated as SQL, and the cast throws if its options aren't SQLRestoreOptions.
            if (this.ParentContainer is VRARestoreWizard)
            {
                mode = ((VSphereRestoreOptions)this.restoreWizardSession.RestoreOptions).RestoreMode;
            }
            else
            {
                mode = ((SQLRestoreOptions)this.restoreWizardSession.RestoreOptions).RestoreMode;
            }
            SelectionList selList = new SelectionList();
            // The dialog's help topic is active while it is open, and the page's topic is restored
            // after ShowDialog returns.
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = selList.HelpTopicID;
            selList.Owner = Window.GetWindow(this);
            selList.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            selList.DataContext = new SelectionListViewModel(selectionItems, mode);
            selList.ShowDialog();
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = HelpTopicID;
            // Marking the click handled stops it from routing further up the tree.
            e.Handled = true;
        }

        #endregion

        private void RestoreSummaryView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection on every change keeps rows in the summary list from staying
            // selected.
            RestoreSummaryView.SelectedItem = null;
        }
    }
}
