/*
 * Holds the destination options for a VMware restore: host type, target host, target datastore and
 * whether to power on the VM afterwards. Hosts load lazily. The first read of FilteredVsphereHosts
 * with no hosts loaded starts a background thread and returns null; when the thread succeeds it
 * raises FilteredVsphereHosts so the view reads again. Hosts are filtered to those attached to the
 * selected datastore. The selected host is kept as an Id and looked up in the loaded list on each
 * read. Loading flags drive the loading indicator and enable state through three derived
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Vsphere;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.WinCC.Workflows.Code
{
    public class VMwareOptionsViewModel : ViewModelBase
    {
        private string selectedHost;
        private DestinationHostType destinationHostType;
        /// <summary>
        /// Null until a load succeeds; reading the host list while it is null starts a load.
        /// </summary>
        private ReadOnlyCollection<VsphereHost> destinationHosts;
        private bool isHostsLoading;
        private bool isHostsSelectionEnabled;
        private bool powerOnVMAfterRestore;
        /// <summary>
        /// Held while a load replaces the host list and both flags.
        /// </summary>
        private object listLock;
        private Thread loadHostsThread;
        private IAgent agent;
        private VsphereDatastore selectedDatastore;
        public VMwareOptionsViewModel(IAgent agent)
            : base()
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }
            this.agent = agent;
            this.powerOnVMAfterRestore = false;
            this.listLock = new object();
        }

        public DestinationHostType DestinationHostType
        {
            get
            {
                return this.destinationHostType;
            }
            set
            {
                this.destinationHostType = value;
                this.OnPropertyChanged("DestinationHostType");
            }
        }

        private void LoadHostsAsync()
        {
            // The flags are set and notified first, so the view shows the loading state before the
            // thread starts.
            this.isHostsLoading = true;
            this.isHostsSelectionEnabled = false;
            this.NotifyPropertiesChangedForHostsShowAndEnable();

            // Any previous load that is still alive is aborted, including one blocked on the lock
            // or on I/O.
            if (this.loadHostsThread != null && this.loadHostsThread.IsAlive)
            {
                this.loadHostsThread.Abort();
            }

            this.loadHostsThread = new Thread(LoadHosts);
            // A background thread does not keep the process alive when the wizard exits.
            this.loadHostsThread.IsBackground = true;
            this.loadHostsThread.Start();
        }

        internal void LoadHosts()
        {
            try
            {
                lock (this.listLock)
                {
                    // The agent must implement IVsphereAgent. The list and both flags change
                    // together under the lock.
                    this.destinationHosts = ((IVsphereAgent)this.agent).LoadVsphereHostCollection();
                    this.isHostsLoading = false;
                    this.isHostsSelectionEnabled = true;
                }
            }
            catch (Exception e)
            {
                // On failure the list stays null, the flags still show loading and no change is
                // raised; the next read of the host list starts another load.
                LogManager.Logger.Error(e, "Failed to load hosts");
                this.OnExceptionCaught(e);
                return;
            }
           
            // Raised outside the lock, after the flags have been updated.
            this.OnPropertyChanged("FilteredVsphereHosts");

            this.NotifyPropertiesChangedForHostsShowAndEnable();
        }

        public VsphereHost SelectedVsphereHost
        {
            get
            {
                // Returns null when nothing is selected, before hosts are loaded, or when the
                // stored Id is not in the current list.
                if (!String.IsNullOrEmpty(this.selectedHost) && this.destinationHosts != null)
                {
                    return new List<VsphereHost>(this.destinationHosts).Find(foundHost => foundHost.Id == this.selectedHost);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // A null value clears the selection.
                this.selectedHost = value != null ? value.Id.ToString() : null;
                this.OnPropertyChanged("SelectedVsphereHost");
            }
        }

        /// <summary>
        /// Reading this has a side effect. With no list loaded it starts a load and returns null;
        /// otherwise it returns a copy of the list.
        /// </summary>
        private ICollection<VsphereHost> VsphereHosts
        {
            get
            {
                List<VsphereHost> hosts = null;

                if (this.destinationHosts == null)
                {
                    this.LoadHostsAsync();
                }
                else
                {
                    hosts = new List<VsphereHost>(this.destinationHosts);
                }
                return hosts;

            }

        }

        public VsphereDatastore SelectedDatastore
        {
            get
            {
                return selectedDatastore;
            }
            set
            {
                // Compared by reference, so assigning the same datastore raises no notification.
                if (this.selectedDatastore != value)
                {
                    this.selectedDatastore = value;
                    this.OnPropertyChanged("FilteredVsphereHosts");
                }
            }
        }

        /// <summary>
        /// Null while hosts load. With hosts A, B and C and a datastore whose HostsIdList is {A,
        /// C}, the result is A and C. With no datastore, all hosts are returned.
        /// </summary>
        public ICollection<VsphereHost> FilteredVsphereHosts
        {
            get
            {
                List<VsphereHost> result = null;
                if (this.selectedDatastore == null)
                {
                    return this.VsphereHosts;
                }
                else
                {
                    if (this.VsphereHosts != null)
                    {
                        result = new List<VsphereHost>(
                            this.VsphereHosts.Where(host => this.selectedDatastore.HostsIdList.Contains(host.Id)));
                    }
                }
                return result;
            }
        }

        public Boolean PowerOnVMAfterRestore
        {
            get
            {
                return this.powerOnVMAfterRestore;
            }
            set
            {
                this.powerOnVMAfterRestore = value;
                this.OnPropertyChanged("PowerOnVMAfterRestore");
            }
        }

        private void NotifyPropertiesChangedForHostsShowAndEnable()
        {
            this.OnPropertyChanged("ShowHostLoading");
            this.OnPropertyChanged("ShowHostSelection");
            this.OnPropertyChanged("IsHostSelectionEnabled");
        }

        public Boolean ShowHostLoading
        {
            get
            {
                return this.isHostsLoading;
            }
        }

        public Boolean ShowHostSelection
        {
            get
            {
                // Always the opposite of ShowHostLoading.
                return !this.isHostsLoading;
            }
        }

        public Boolean IsHostSelectionEnabled
        {
            get
            {
                return this.isHostsSelectionEnabled;
            }
        }
    }
}
