/*
 * A catalog node for a backed-up virtual machine in one safeset. The constructor validates its
 * catalog metadata (safeset, size, time, host, datastores, appliance type, OS type string), and
 * the node exposes it read-only. Selection is a plain flag that cannot be set while the node is
 * implicitly selected. LoadVMDKs builds a VMDK container node from this node's own identity and
 * metadata, opens it to load the disks, and returns a read-only snapshot of its children.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog
{
    [Serializable]
    internal class CatalogVM : AbstractNode, ISelectableNode, ICatalogVMNode
    {
        /// <summary>
        /// Protected so that derived nodes can read or set the flag without the implicit-selection
        /// check.
        /// </summary>
        protected bool selected;

        private uint safesetId;
        private DateTime? modificationTime;
        private FileSize size;
        private IconType iconType;
        private string host;
        /// <summary>
        /// Null when the constructor received no datastore list, so callers must handle null as
        /// well as empty.
        /// </summary>
        private ReadOnlyCollection<string> datastores;
        private RecoveryApplianceType applianceType;
        private string vmOSTypeString;

        public CatalogVM(string id, string internalName, string displayName, string internalPath,
                         string displayPath, uint safesetId, DateTime? modificationTime, long size, IconType iconType, string host,
                         List<string> datastores, RecoveryApplianceType applianceType, string vmOSTypeString, IAgentInternal agent, IContainerNode parent) :
            base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            // Zero is rejected, so any constructed node refers to a real safeset id.
            if (safesetId == 0)
            {
                throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");
            }
            // Negative sizes are rejected before FileSize is built, and zero is allowed.
            if (size < 0)
            {
                throw new ArgumentOutOfRangeException("size", "Cannot be negative.");
            }
            // Only the two VM icons are accepted. For example, IconType.VMServer throws
            // ArgumentException.
            switch (iconType)
            {
                case IconType.VM:                    
                case IconType.VMIncomplete:
                    break;
                default:
                    throw new ArgumentException("wrong icon type");
            }
            this.safesetId = safesetId;
            this.modificationTime = modificationTime;
            this.size = new FileSize(size);
            this.iconType = iconType;
            this.host = host;
            this.applianceType = applianceType;
            this.vmOSTypeString = vmOSTypeString;
            // ReadOnlyCollection wraps the caller's list without copying it, so later changes to
            // that list show through Datastores.
            if (datastores != null)
            {
                this.datastores = new ReadOnlyCollection<string>(datastores);
            }
            
        }

        #region INode Members

        /// <summary>
        /// Returns the icon validated in the constructor, so it is either VM or VMIncomplete.
        /// </summary>
        public override IconType IconType
        {
            get { return iconType; }
        }

        public override NodeType NodeType
        {
            get 
            {
                return NodeType.VM;
            }
        }

        #endregion

        #region ISelectableNode Members

        // Some modification cases call for other types of selections than
        // this plain on/off selection, so don't register with the
        // SelectableNode attribute.
       
        public bool Selected
        {
            get
            {
                return this.selected;
            }
            // Throws whenever the node is implicitly selected, even when clearing the flag. No
            // change notification is raised on success.
            set
            {
                if (this.ImplicitlySelected == true)
                {
                    throw new InvalidOperationException("An implicitly selected node cannot be selected.");
                }
                this.selected = value;
            }
        }

        #endregion

        #region ICatalogVMNode Members

        public uint SafesetId
        {
            get 
            { 
                return this.safesetId; 
            }
        }

        public FileSize Size
        {
            get 
            { 
                return this.size; 
            }
        }

        public DateTime? ModificationTime
        {
            get 
            { 
                return this.modificationTime; 
            }
        }       

        public string Host
        {
            get
            {
                return host;
            }
        }

        public ReadOnlyCollection<string> Datastores
        {
            get
            {
                return datastores;
            }
        }

        public RecoveryApplianceType RecoveryApplianceType
        {
            get
            {
                return applianceType;
            }
        }

        public string VMOSTypeString
        {
            get
            {
                return vmOSTypeString;
            }
        }

        /// <summary>
        /// Builds a container for the same VM using the same id, names, paths, safeset and time,
        /// with the size cast back from OriginalSize to long. The container gets the
        /// VirtualDiskFiles restore mode and no parent.
        /// </summary>
        public ReadOnlyCollection<INode> LoadVMDKs(JobReference jobReferrence)
        {
            // Create vmdk container node
            CatalogVMDKContainerNode containerNode = new CatalogVMDKContainerNode(id,
                                                                                internalName,
                                                                                displayName,
                                                                                internalPath,
                                                                                displayPath,
                                                                                safesetId,
                                                                                modificationTime,
                                                                                (long)size.OriginalSize,
                                                                                IconType.VM,
                                                                                jobReferrence,
                                                                                (IAgentInternal)agent, VSphereRestoreMode.VirtualDiskFiles, null);
            // Opening the container is what loads the disk nodes, and its Children would be empty
            // without this call.
            containerNode.Open();
            // The children are copied into a new list before wrapping, so the returned collection
            // does not follow later changes in the container.
            return new ReadOnlyCollection<INode>(new List<INode>(containerNode.Children));
        }
        #endregion
    }
}
