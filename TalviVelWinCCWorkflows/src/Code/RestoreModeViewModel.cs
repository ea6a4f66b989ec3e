using System.Collections.ObjectModel;
using System.Linq;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// The restore modes the job's plugin offers, and what the agent and the vault cannot do for
    /// them. IsChanged tells the safeset page that another mode was chosen.
    /// </summary>
    public class RestoreModeViewModel : ViewModelBase
    {
        private RestoreModeItem selectedMode;

        /// <summary>
        /// Without a job yet nothing is offered; the model is built again once the job is loaded.
        /// </summary>
        public RestoreModeViewModel(WinCCWizardModel parentModel)
            : base(parentModel)
        {
            this.WizardType = parentModel.WizType;
            if (parentModel.Job != null)
            {
                BaseWizardSequence sequence = parentModel.SequenceFactory.GetWizardSequence(parentModel);
                this.Modes = sequence.GetAvailableModes(parentModel);
                this.selectedMode = this.Modes.FirstOrDefault(mode => mode.IsSelected) ?? this.Modes.FirstOrDefault(mode => mode.IsEnabled);
                this.AgentWarningText = sequence.AgentWarningText;
                this.VaultWarningText = sequence.VaultWarningText;
            }
        }

        /// <summary>
        /// The wizard type the wizard started with, which a mode that is no mount goes back to.
        /// </summary>
        public WizardType WizardType { get; private set; }

        public ObservableCollection<RestoreModeItem> Modes { get; private set; }

        public RestoreModeItem SelectedMode
        {
            get { return this.selectedMode; }
            set
            {
                if (value != this.selectedMode)
                {
                    this.selectedMode = value;
                    this.IsChanged = true;
                    this.OnPropertyChanged("SelectedMode");
                }
            }
        }

        public bool IsChanged { get; set; }

        public string AgentWarningText { get; private set; }

        public string VaultWarningText { get; private set; }
    }
}
