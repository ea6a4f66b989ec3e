/*
 * Lets the user pick a destination datastore, and a folder within it, for a VMDK restore, building
 * on the base datastore picker. Choosing a datastore either shows the folders already cached on
 * that datastore object or starts a thread-pool load that fills the cache and then publishes the
 * list. Picking a folder produces a "datastore/folder" string and the datastore id. Both folder
 * selection and new-folder entry hide the folder warning. The folder list is exposed sorted in the
 * direction set by SortDirection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using TalviVel.UI.Shared.Business.Agents.Vsphere;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.WinCC.Workflows.Code
{
    public class VMDKDataStoreViewModel : DestinationDatastoreViewModel
    {
        private string selectedFolder;
        private string enteredNewFolder;
        private bool isDatastoreFolderWarningVisible;
        /// <summary>
        /// Last folder list assigned; null until the first datastore is chosen.
        /// </summary>
        private ICollection<string> selectedDataStoreFolderes;
        private ListSortDirection direction = ListSortDirection.Ascending;
        /// <summary>
        /// Serializes background folder loads so only one runs at a time.
        /// </summary>
        private object listLock;

        public VMDKDataStoreViewModel(IAgent agent)
            : base(agent)
        {
            this.listLock = new object();
        }

        public ICollection<string> SelectedDataStoreFolderes
        {
            get
            {
                // Returns a sorted copy on every read, so callers never see or change the stored
                // collection. Before the setter has run, an empty list is returned.
                List<String> sortedFolders = new List<string>(this.selectedDataStoreFolderes ?? new string[0]);
                // Uses the default string comparer. For {"b","a","c"}, Ascending gives a,b,c and
                // Descending reverses that to c,b,a.
                sortedFolders.Sort();
                if (direction == ListSortDirection.Descending)
                {
                    sortedFolders.Reverse();
                }
                return sortedFolders;
            }
            set
            {
                this.selectedDataStoreFolderes = value;
                OnPropertyChanged("SelectedDataStoreFolderes");
            }
        }

        public ListSortDirection SortDirection
        {
            get { return this.direction; }
            set
            {
                this.direction = value;
                // Raises the folder-list change, not SortDirection, so a bound list reads the
                // folders again in the new order.
                OnPropertyChanged("SelectedDataStoreFolderes");
            }
        }

        public Boolean IsDataStoreSelected { get; set; }

        public string SelectedDataStoreAndFolder { get; set; }

        public Boolean IsCreateNewFolderButtonEnabled { get; set; }

        public string SelectedDataStoreId { get; set; }

        public Boolean ShowDatastoreFoldersLoading { get; set; }

        public Boolean IsDatastoreFolderWarningVisible
        {
            get
            {
                return isDatastoreFolderWarningVisible;
            }
            set
            {
                this.isDatastoreFolderWarningVisible = value;
                this.OnPropertyChanged("IsDatastoreFolderWarningVisible");
            }
        }

        public string SelectedFolder
        {
            get
            {
                return this.selectedFolder;
            }
            set
            {
                this.selectedFolder = value;
                this.OnPropertyChanged("SelectedFolder");
                // A datastore must already be selected, since its Name and Id are read. With Name
                // "ds1" and folder "vms" the result is "ds1/vms". A null folder leaves the earlier
                // combined value and id in place.
                if (value != null)
                {
                    SelectedDataStoreAndFolder = SelectedVsphereDatastore.Name + "/" + SelectedFolder;
                    SelectedDataStoreId = SelectedVsphereDatastore.Id;
                    this.OnPropertyChanged("SelectedDataStoreAndFolder");
                }
                this.IsDatastoreFolderWarningVisible = false;
            }
        }

        public string NewFolder
        {
            get
            {
                return this.enteredNewFolder;
            }
            set
            {
                this.enteredNewFolder = value;
                this.OnPropertyChanged("NewFolder");
                // The button flag and its notification change only when the text moves between
                // empty and non-empty, so further typing raises no extra events.
                if (!IsCreateNewFolderButtonEnabled && !String.IsNullOrEmpty(value))
                {
                    IsCreateNewFolderButtonEnabled = true;
                    this.OnPropertyChanged("IsCreateNewFolderButtonEnabled");
                }
                else if (IsCreateNewFolderButtonEnabled && String.IsNullOrEmpty(value))
                {
                    IsCreateNewFolderButtonEnabled = false;
                    this.OnPropertyChanged("IsCreateNewFolderButtonEnabled");
                }
                this.IsDatastoreFolderWarningVisible = false;
            }
        }

        public override VsphereDatastore SelectedVsphereDatastore
        {
            get { return base.SelectedVsphereDatastore; }
            set
            {
                base.SelectedVsphereDatastore = value;
                // The value must not be null. Folders are cached on the datastore object, so
                // selecting it again after a successful load skips the fetch.
                if (value.DatastoreFolders == null)
                {
                    this.LoadDatastoreFoldersAsync();
                }
                else
                {
                    this.ShowDatastoreFoldersLoading = false;
                    this.OnPropertyChanged("ShowDatastoreFoldersLoading");
                    this.SelectedDataStoreFolderes = value.DatastoreFolders;

                }

                this.IsDataStoreSelected = true;
                this.OnPropertyChanged("IsDataStoreSelected");
            }
        }

        private void LoadDatastoreFoldersAsync()
        {
            // Empties the shown list and turns on the loading indicator before the work is queued,
            // so the previous datastore's folders are not shown during the load.
            this.SelectedDataStoreFolderes = new string[] { };
            this.ShowDatastoreFoldersLoading = true;
            this.OnPropertyChanged("ShowDatastoreFoldersLoading");
            ThreadPool.QueueUserWorkItem(LoadDatastoreFolders);
        }

        private void LoadDatastoreFolders(object parameter)
        {
            lock (this.listLock)
            {
                // Captures the datastore that is selected when the work starts, because the user
                // may pick another while this load runs.
                VsphereDatastore datastore = this.SelectedVsphereDatastore;
                try
                {
                    // The agent must implement IVsphereAgent. The result is stored on this
                    // datastore even if it is no longer selected, so a later selection can use it
                    // as a cache.
                    datastore.DatastoreFolders = ((IVsphereAgent)this.Agent).LoadDatastoreFoldersCollection(datastore.Id);
                }
                catch (Exception e)
                {
                    LogManager.Logger.Error(e, "Failed to load datastore folders for datastore {0}", datastore.Name);
                    this.OnExceptionCaught(e);
                }
                finally
                {
                    // Only a datastore that is still selected updates the view, so a slow load for
                    // an earlier choice cannot overwrite a newer list. After a failure the folders
                    // are null and an empty list is shown.
                    if (datastore == this.SelectedVsphereDatastore)
                    {
                        this.ShowDatastoreFoldersLoading = false;
                        this.OnPropertyChanged("ShowDatastoreFoldersLoading");
                        this.SelectedDataStoreFolderes = datastore.DatastoreFolders ?? new ReadOnlyCollection<string>(new List<string>());
                    }
                }
            }
        }
    }
}
