/*
 * Wraps a vSphere datastore live object from the agent. It keeps the datastore's name, its id and
 * the host IDs from its HostUuids custom list, plus a folder list that a caller can set later with
 * change notification. A private comparer orders datastores by name, and VsphereAgent uses it for
 * sorting.
 */
namespace TalviVel.UI.Shared.Business.Agents.Vsphere
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Linq;
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.Shared.Constants;

    [Serializable]
    public class VsphereDatastore : BusinessObject
    {
        private string name;
        private string id;
        /// <summary>
        /// Null until a caller assigns it through DatastoreFolders; the constructor never fills it.
        /// </summary>
        private ReadOnlyCollection<string> datastoreFolders;
        private string[] hostIds;

        /// <summary>
        /// Checks run in order: non-null object, Datastore type, non-null and non-empty
        /// customListFields, then a field named HostUuids. The values of the first matching list
        /// become hostIds. A datastore that has custom fields but none named HostUuids is rejected.
        /// </summary>
        internal VsphereDatastore(DataSourceLiveObject vsphereDatastore)
        {
            if (vsphereDatastore == null)
            {
                throw new ArgumentNullException("vsphereDatastore");
            }

            if (vsphereDatastore.type != LiveObjectTypes_VSPHERE.Datastore.ToString())
            {
                throw new ArgumentException("Expected Datastore type", "vsphereDatastore");
            }

            if (vsphereDatastore.customListFields == null)
            {
                throw new ArgumentNullException("vsphereDatastore customListFields");
            }

            if (vsphereDatastore.customListFields.Length == 0)
            {
                throw new ArgumentException("Expected Datastore Host List Cannot Be Empty", "vsphereDatastore");
            }

            var namelist = vsphereDatastore.customListFields.FirstOrDefault(nameList => nameList.field == LiveObjectsNamedListItems.HostUuids.ToString());
            if (namelist == null)
            {
                throw new ArgumentException("unable to find HostIds NameList", "vsphereDatastore");
            }

            this.name = vsphereDatastore.name;
            this.id = vsphereDatastore.id;
            this.hostIds = namelist.values;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public string Id
        {
            get
            {
                return this.id;
            }
        }

        /// <summary>
        /// Returns the stored array itself, so changes made to its elements show in this object.
        /// </summary>
        public string[] HostsIdList
        {
            get
            {
                return this.hostIds;
            }
        }

        public ReadOnlyCollection<string> DatastoreFolders 
        { 
            get
            {
                return this.datastoreFolders;
            }

            set
            {
                // Compares references. Assigning a new collection with the same contents still
                // raises the DatastoreFolders change, and reassigning the same instance raises
                // nothing.
                if (this.datastoreFolders != value)
                {
                    this.datastoreFolders = value;
                    this.NotifyPropertyChanged("DatastoreFolders");
                }
            }
        }

        public static IComparer NameCompare
        {
            get
            {
                return new NameComparerImpl();
            }
        }

        private class NameComparerImpl : IComparer
        {
            int IComparer.Compare(object x, object y)
            {
                VsphereDatastore vsphereDatastoreX = x as VsphereDatastore;
                VsphereDatastore vsphereDatastoreY = y as VsphereDatastore;

                return vsphereDatastoreX.Name.CompareTo(vsphereDatastoreY.Name);
            }
        }
    }
}
