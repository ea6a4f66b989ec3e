using System.ComponentModel;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.WinCC.Workflows.Code;

namespace TalviVel.WinCC.Workflows.Pages
{
    /// <summary>
    /// Interaction logic for RestoreMode.xaml
    /// </summary>
    public partial class RestoreMode : WizardPage<RestoreModeViewModel>
    {
        public RestoreMode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Going forward, the chosen mode decides between restoring and sharing the safeset.
        /// </summary>
        public override void OnNavigating(Direction direction, CancelEventArgs e)
        {
            if (direction == Direction.Forward && Model.SelectedMode != null)
            {
                ValidateSaveData.SaveRestoreModeSelectionOption(Model.ParentModel.RestoreOptions, Model);
            }
        }

        public override string DisplayName
        {
            get { return SharedResource.Page_RestoreMode; }
        }

        public override string DisplayDescription
        {
            get { return SharedResource.Page_RestoreMode; }
        }
    }
}
