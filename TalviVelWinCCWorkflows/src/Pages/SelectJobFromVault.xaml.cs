/*
 * Wizard page where the user picks a job from a vault to restore from another computer; Next
 * becomes available only once a job is selected. Each activation switches the model to
 * remote-mount mode, retitles the host window and refreshes the Next state, and model exceptions
 * are shown as error boxes.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.WinCC.UserControls;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;

namespace TalviVel.WinCC.Workflows.Pages
{
	/// <summary>
	/// Interaction logic for SelectJobFromVault.xaml
	/// </summary>
	public partial class SelectJobFromVault : WizardPage<MountSelectJobViewModel>
	{
		public SelectJobFromVault()
		{
			// Next starts disabled; PropertyChanged turns it on when a job is selected.
			this.canProceed = false;
		    this.InitializeComponent();
		}

		/// <summary>
		/// Runs on every activation; the ExceptionCaught handler is removed before it is added, so
		/// the error box appears once per exception.
		/// </summary>
		public override void OnActivating(Direction direction)
        {
            this.Model.SelectedJobMountMode = JobMountMode.RemoteMount;
            ParentContainer.Title = Messages.RestoreFromAnotherComputerTitle;
            CanNavigationChanged(this, ActionCommand.Next);
            this.Model.ExceptionCaught -= this.Model_ExceptionCaught;
            this.Model.ExceptionCaught += this.Model_ExceptionCaught;
		}

        private void Model_ExceptionCaught(object sender, ViewModelEventArgs e)
        {
            // Uses the Windows Forms MessageBox from the System.Windows.Forms import and adds a
            // pointer to the log after the model's message.
            MessageBox.Show(e.Message + ",\n" + Messages.CheckLogForDetails + ".", SharedResource.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public override bool ShowReturn
        {
            get { return false; }
        }

        public override void InitModel()
        {
            // The flag passed to the base class is true when no model exists yet or the model's
            // agent is null.
            base.InitModel(this.Model == null || this.Model.IsAgentNull);
        }

        public override void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SelectedJob changes matter here; clearing the selection disables Next again.
            if (e.PropertyName == "SelectedJob")
            {
                this.canProceed = this.Model.SelectedJob != null;
                this.CanNavigationChanged(this, ActionCommand.Next);
            }
        }

        public override int HelpTopicID
        {
            get { return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.SelectJobFromVault); }
        }
	}
}
