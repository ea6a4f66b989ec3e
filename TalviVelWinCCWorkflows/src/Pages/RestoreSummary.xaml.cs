/*
 * Final wizard page, which lists the summary lines that earlier pages added to the parent model's
 * SummaryList. On activation it fills the list, then sets the foot note and the Finish button text
 * from the wizard type. It also keeps grid columns at least 40 wide while their headers are
 * dragged. It blocks row selection and can open a modal SelectionList dialog showing the restore
 * selection items.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Linq;

using TalviVel.WinCC.Workflows.Controls;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.WinCC.UserControls.Code;

using WizardFramework = TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.WinCC.Workflows.Pages
{
    public partial class RestoreSummary : WizardPage<RestoreSummaryViewModel>
    {
        public RestoreSummary()
        {
            InitializeComponent();
            // Passing true for handledEventsToo lets drag deltas reach the handler even after the
            // column header has already marked them handled.
            RestoreSummaryView.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(Thumb_DragDelta), true);
        }

        public override void OnActivating(WizardFramework.UI.Pages.Direction direction)
        {
            
            // DataContext is cleared each time the page is about to show; the rows arrive through
            // ItemsSource in OnActivated instead.
            DataContext = null;
        }
        
		public static readonly DependencyProperty TextMaxWidthProperty =
		  DependencyProperty.Register("TextMaxWidth", typeof(double), typeof(RestoreSummary));

        public override void OnActivated(WizardFramework.UI.Pages.Direction direction)
        {
            // A direct cast, so it throws if the page is hosted by any other container type.
            WinCCWizard wizard = (WinCCWizard)ParentContainer;
            // The lines the earlier pages filled, in page order.
            RestoreSummaryView.ItemsSource = Model.ParentModel.SummaryList.Values.Where(item => item != null).ToList();

            SetFootNoteText(wizard);
            SetFinishButtonText(wizard);
        }

        private void SetFinishButtonText(WinCCWizard wizard)
        {
            // Only the first child of the button bar is checked. If it is not a WizardActionBar,
            // the Finish text stays as it was.
            WizardFramework.UI.Panels.WizardActionBar actionBar =
                wizard.WizardButtonBar.Children[0] as WizardFramework.UI.Panels.WizardActionBar;

            if (actionBar == null)
            {
                return;
            }


            // Wizard types other than Restore and Mount leave the button text unchanged.
            switch (wizard.Model.WizType)
            {
                case WizardType.Restore:
                    {
                        actionBar.SetFinishButtonText(ButtonText.RestoreWizard_RunRestoreButtonText);
                        break;
                    }
                case WizardType.Mount:
                    {
                        actionBar.SetFinishButtonText(ButtonText.RestoreWizard_ShareButtonText);
                        break;
                    }
            }
        }

        private void SetFootNoteText(WinCCWizard wizard)
        {
            WizardType wizType = wizard.Model.WizType;

            // Only Mount shows the share foot note; every other type empties the label and
            // collapses it so it takes no space.
            if (wizType == WizardType.Mount)
            {
                lblFootNote.Content = SharedResource.RestoreSummary_ShareFootNote;
                lblFootNote.Visibility = Visibility.Visible;
            }
            else
            {
                lblFootNote.Content = string.Empty;
                lblFootNote.Visibility = Visibility.Collapsed;
            }
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            Thumb thumb = e.OriginalSource as Thumb;

            if (thumb == null)
            {
                return;
            }

            GridViewColumnHeader columnHeader = thumb.TemplatedParent as GridViewColumnHeader;
            if (columnHeader != null)
            {
                // Enforces a floor while the header is being dragged, so a drag to 25 sets the
                // width back to 40 and the column cannot vanish.
                if (columnHeader.Column.ActualWidth < 40)
                {
                    columnHeader.Column.Width = 40;
                }
            }
        }

        /// <summary>
        /// Together with ShowFinish and ShowProceed, this makes the page end the wizard with an
        /// always-enabled Finish and no Proceed.
        /// </summary>
        public override bool CanFinish
        {
            get
            {
                return true;
            }
        }

        public override bool ShowFinish
        {
            get
            {
                return true;
            }

        }
        public override bool ShowProceed
        {
            get
            {
                return false;
            }           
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
                return HelpIdConverter.ConvertHelpResourceToID(TalviVel.WinCC.UserControls.Resources.ContextSensitiveHelpTopics.RestoreSummary);
            }
        }

		private void ShowSelectionListClick(object sender, RoutedEventArgs e)
		{
            SelectionList selectionList = new SelectionList();

            // The context help topic is switched to the dialog's while it is modal. It is restored
            // after ShowDialog returns.
            UserControls.Code.WebHelpManager.WebHelp.CurrentSetHelpTopicID = selectionList.HelpTopicID;

            selectionList.Owner = Window.GetWindow(this);
            selectionList.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            System.Collections.Generic.IEnumerable<RestoreSelectionItem> selectionItems = Model.ParentModel.RestoreOptions.SelectionItems;
            string sqlInstance = string.Empty;
            // The SQL instance name is used only when a SelectDatabasesViewModel is registered;
            // otherwise the dialog gets an empty string.
            if (Model.ParentModel.ViewModels.ContainsKey(typeof(SelectDatabasesViewModel).Name))
                sqlInstance = ((SelectDatabasesViewModel)(Model.ParentModel.ViewModels[typeof(SelectDatabasesViewModel).Name])).SqlInstance.DisplayName;
            selectionList.DataContext = new SelectionListViewModel(selectionItems, null, sqlInstance);
            selectionList.ShowDialog();         
            UserControls.Code.WebHelpManager.WebHelp.CurrentSetHelpTopicID = this.HelpTopicID;
			// Marking the event handled stops it from bubbling to parent elements.
			e.Handled = true;
		}

        private void RestoreSummaryView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The summary list is not meant to be selected manually.
            // It does not change the appearance of selected rows and 
            // only serves to confuse customers so do not allow 
            // selection.
            this.RestoreSummaryView.SelectedItem = null;
        }
        
	}
}
