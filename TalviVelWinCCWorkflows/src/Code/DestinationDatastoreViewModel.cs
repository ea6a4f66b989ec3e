using System;
using System.Collections.ObjectModel;
using System.Threading;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Vsphere;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// The datastore a virtual machine is restored to. The agent's datastores are loaded once, in
    /// the background, the first time the list is read.
    /// </summary>
    public class DestinationDatastoreViewModel : ViewModelBase
    {
        private VsphereDatastore selectedVsphereDatastore;
        private ReadOnlyCollection<VsphereDatastore> vsphereDatastores;
        private bool isDatastoresLoading;

        public DestinationDatastoreViewModel(IAgent agent)
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }
            this.Agent = agent;
            this.DestinationDatastoreType = DestinationDatastoreType.Alternate;
        }

        public IAgent Agent { get; private set; }

        public DestinationDatastoreType DestinationDatastoreType { get; set; }

        public virtual VsphereDatastore SelectedVsphereDatastore
        {
            get { return this.selectedVsphereDatastore; }
            set
            {
                this.selectedVsphereDatastore = value;
                this.OnPropertyChanged("SelectedVsphereDatastore");
            }
        }

        /// <summary>
        /// Null until loaded; a change is raised when the load ends.
        /// </summary>
        public ReadOnlyCollection<VsphereDatastore> VsphereDatastores
        {
            get
            {
                if (this.vsphereDatastores == null && !this.isDatastoresLoading)
                {
                    this.isDatastoresLoading = true;
                    Thread loadThread = new Thread(this.LoadDatastores);
                    loadThread.IsBackground = true;
                    loadThread.Start();
                }
                return this.vsphereDatastores;
            }
        }

        private void LoadDatastores()
        {
            try
            {
                this.vsphereDatastores = ((IVsphereAgent)this.Agent).LoadVsphereDatastoreCollection();
                this.OnPropertyChanged("VsphereDatastores");
            }
            catch (Exception e)
            {
                LogManager.Logger.Error(e, "Failed to load datastores");
                this.OnExceptionCaught(e);
            }
            finally
            {
                this.isDatastoresLoading = false;
            }
        }
    }
}
