using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// State of the Browse dialog: the folder picked on the agent, and whether its tree is shown
    /// or, when the agent has no mount points, the link to the appliance's management console.
    /// </summary>
    public class BrowseDialogModel : ViewModelBase
    {
        private IAgent agent;
        private bool showRootNodesLoading;
        private bool showApplianceManagementConsoleURL;

        public BrowseDialogModel(IAgent agent)
        {
            this.agent = agent;
        }

        public INode SelectedNode { get; set; }

        /// <summary>
        /// True once the root nodes are loaded into the tree.
        /// </summary>
        public bool ShowRootNodesLoading
        {
            get { return this.showRootNodesLoading; }
            set
            {
                this.showRootNodesLoading = value;
                this.OnPropertyChanged("ShowRootNodesLoading");
            }
        }

        public bool ShowApplianceManagementConsoleURL
        {
            get { return this.showApplianceManagementConsoleURL; }
            set
            {
                this.showApplianceManagementConsoleURL = value;
                this.OnPropertyChanged("ShowApplianceManagementConsoleURL");
            }
        }

        public Uri ApplianceManagementConsoleURL
        {
            get { return this.agent.SystemInfo.ApplianceManagementConsoleURL; }
        }
    }
}
