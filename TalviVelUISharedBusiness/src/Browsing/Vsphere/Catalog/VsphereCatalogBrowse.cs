/*
 * Lets a user browse the backup catalog of vSphere jobs as a tree of virtual machines, disks and
 * incomplete machines. VsphereCatalogBrowseTree builds a VsphereCatalogBrowseRequest for a job, a
 * set of safesets and a restore mode, and passes it to the agent together with a
 * VsphereCatalogNodeFactory. The factory turns each catalog entry into a node class chosen by
 * entry type, browseability and whether the request is for mounting. A restore mode must be
 * present before any browse, because the request translates it into the SOAP restore mode.
 * CatalogVMDKContainerNode loads its disk children from the catalog on first open and keeps them
 * afterwards.
 */
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing.Vsphere;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Business.Resources;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Utility;
using System;
using System.Collections.Generic;
using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;

namespace TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog
{
	/// <summary>
	/// Expandable virtual machine entry whose children are its disks, restricted to one safeset.
	/// </summary>
	[Serializable]
	internal class CatalogVMDKContainerNode : AbstractNode, ISelectableNode, INode, IContainerNode, IExpandableNode, ICatalogNode
	{
		protected List<INode> children;

		protected bool loaded;

		protected JobReference jobReference;

		protected VSphereRestoreMode restoreMode;

		protected bool selected;

		private uint safesetId;

		private DateTime? modificationTime;

		private FileSize size;

		private IconType iconType;

		protected bool opened;

		public override NodeType NodeType => NodeType.VMDKContainer;

		public override IconType IconType => iconType;

		public bool Opened => opened;

		public CatalogVMDKContainerNode(string id, string internalName, string displayName, string internalPath, string displayPath, uint safesetId, DateTime? modificationTime, long size, IconType iconType, JobReference jobReference, IAgentInternal agent, VSphereRestoreMode restoreMode, IContainerNode parent)
			: base(id, internalName, displayName, internalPath, displayPath, agent, parent)
		{
			// Only VM and VMIncomplete icons are accepted; any other icon throws after the base
			// constructor has already run, and fields are assigned only in the accepted branch.
			switch (iconType)
			{
			case IconType.VM:
			case IconType.VMIncomplete:
				this.jobReference = jobReference;
				this.restoreMode = restoreMode;
				this.safesetId = safesetId;
				this.modificationTime = modificationTime;
				this.size = new FileSize(size);
				this.iconType = iconType;
				children = new List<INode>();
				break;
			default:
				throw new ArgumentException("wrong icon type");
			}
		}

		/// <summary>
		/// The first open browses the catalog and sets loaded so later opens reuse the same list;
		/// every open, including repeated ones, reports all children as added nodes to the tree.
		/// </summary>
		public void Open()
		{
			if (!loaded)
			{
				IEnumerable<INode> childNodes = GetChildNodes();
				children.AddRange(childNodes);
				loaded = true;
			}
			NotifyAboutOpen(children);
			opened = true;
		}

		public void Open(Credentials credentials)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Does nothing when the node is not attached to a tree; otherwise one event carries every
		/// child as an added node.
		/// </summary>
		private void NotifyAboutOpen(IEnumerable<INode> childNodes)
		{
			if (Tree != null)
			{
				BrowseTreeEventArgs browseTreeEventArgs = new BrowseTreeEventArgs();
				foreach (INode childNode in childNodes)
				{
					browseTreeEventArgs.IncludeAddedNode(childNode);
				}
				Tree.NotifyOnChanged(this, browseTreeEventArgs);
			}
		}

		/// <summary>
		/// Children are kept, so reopening does not browse the catalog again.
		/// </summary>
		public void Close()
		{
			opened = false;
		}

		public IEnumerable<INode> Children => children;

		public bool Selected
		{
			get
			{
				return selected;
			}
			set
			{
				// The implicit-selection check runs before the equality test, so while the node is
				// implicitly selected any assignment throws, even one that sets false or repeats
				// the current value.
				if (ImplicitlySelected)
				{
					throw new InvalidOperationException("An implicitly selected node cannot be selected.");
				}
				if (selected != value)
				{
					selected = value;
					NotifyPropertyChanged("Selected");
				}
			}
		}

		public uint SafesetId => safesetId;

		public DateTime? ModificationTime => modificationTime;

		public FileSize Size => size;

		public void UnselectAll()
		{
			throw new NotImplementedException();
		}

		public void OpenMore(IExpandableNode more)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Browses from this node's id, limited to its own safeset and the restore mode captured at
		/// construction, and passes this node as parent so the created disk nodes link back to it;
		/// all entries are fetched in one call.
		/// </summary>
		protected virtual IEnumerable<INode> GetChildNodes()
		{
			ICatalogNodeFactory nodeFactory = new VsphereCatalogNodeFactory(agent, this, jobReference);
			ICatalogBrowseRequest browseRequest = new VsphereCatalogBrowseRequest(base.id, PageSize, jobReference, new uint[1] { SafesetId }, restoreMode);
			return agent.BrowseAllCatalog(browseRequest, nodeFactory);
		}
	}
	/// <summary>
	/// Leaf node for a single virtual disk in the catalog.
	/// </summary>
	[Serializable]
	internal class CatalogVMDKNode : AbstractNode, ISelectableNode, INode, ICatalogVMDKNode, ICatalogNode
	{
		private uint safesetId;

		protected bool selected;

		private DateTime? modificationTime;

		private FileSize size;

		public override IconType IconType => IconType.VMDK;

		public override NodeType NodeType => NodeType.VMDK;

		public bool Selected
		{
			get
			{
				return selected;
			}
			set
			{
				if (ImplicitlySelected)
				{
					throw new InvalidOperationException("An implicitly selected node cannot be selected.");
				}
				if (selected != value)
				{
					selected = value;
					NotifyPropertyChanged("Selected");
				}
			}
		}

		public uint SafesetId => safesetId;

		public FileSize Size => size;

		public DateTime? ModificationTime => modificationTime;

		/// <summary>
		/// Returns an empty string rather than null when the node has no parent.
		/// </summary>
		public string ParentDisplayName
		{
			get
			{
				if (base.Parent == null)
				{
					return "";
				}
				return base.Parent.DisplayName;
			}
		}

		public CatalogVMDKNode(string id, string internalName, string displayName, string internalPath, string displayPath, uint safesetId, DateTime? modificationTime, long size, IAgentInternal agent, IContainerNode parent)
			: base(id, internalName, displayName, internalPath, displayPath, agent, parent)
		{
			// A zero safeset id and a negative size are rejected; a size of 0 is accepted.
			if (safesetId == 0)
			{
				throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");
			}
			if (size < 0)
			{
				throw new ArgumentOutOfRangeException("size", "Cannot be negative.");
			}
			this.safesetId = safesetId;
			this.modificationTime = modificationTime;
			this.size = new FileSize(size);
		}
	}
	/// <summary>
	/// Node for an incomplete virtual machine that is neither selectable nor expandable and shows a
	/// fixed tip text.
	/// </summary>
	[Serializable]
	internal class CatalogVMIncompleteNode : AbstractNode, ICatalogNode, INode
	{
		private DateTime? modificationTime;

		private uint safesetId;

		private FileSize size;

		public override NodeType NodeType => NodeType.VMIncomplete;

		public override IconType IconType => IconType.VMIncomplete;

		public override string TipText => BrowseMessages.IncompleteVMTipText;

		public DateTime? ModificationTime => modificationTime;

		public FileSize Size => size;

		public uint SafesetId => safesetId;

		public CatalogVMIncompleteNode(string id, string internalName, string displayName, string internalPath, string displayPath, uint safesetId, DateTime? modificationTime, long size, IAgentInternal agent, IContainerNode parent)
			: base(id, internalName, displayName, internalPath, displayPath, agent, parent)
		{
			if (safesetId == 0)
			{
				throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");
			}
			if (size < 0)
			{
				throw new ArgumentOutOfRangeException("size", "Cannot be negative.");
			}
			this.modificationTime = modificationTime;
			this.size = new FileSize(size);
			this.safesetId = safesetId;
		}
	}
	/// <summary>
	/// Catalog browse request that lists directory items, performs no search and filters with one
	/// wildcard pattern.
	/// </summary>
	[Serializable]
	internal class VsphereCatalogBrowseRequest : AbstractCatalogBrowseRequest
	{
		internal const string WILDCARD_PATTERN = "*.*";

		private PatternCollection patterns;

		private VSphereRestoreMode restoreMode;

		private bool isRequestForMount;

		public VSphereRestoreMode RestoreMode => restoreMode;

		public bool IsRequestForMount => isRequestForMount;

		protected override bool PerformSearch => false;

		protected override ObjectReturnType ObjectReturnType => ObjectReturnType.DirectoryItems;

		protected override PatternCollection FilterPatterns => patterns;

		public VsphereCatalogBrowseRequest(string startLocation, uint pageSize, JobReference jobReference, IEnumerable<uint> safesetIds, VSphereRestoreMode restoreMode)
			: base(startLocation, pageSize, jobReference, safesetIds, false)
		{
			patterns = new PatternCollection();
			patterns.Add(new Pattern(WILDCARD_PATTERN));
			// FileFolders is translated: the request is flagged for mount and sent as a
			// VirtualMachines browse, so RestoreMode never reports FileFolders. For example,
			// FileFolders gives IsRequestForMount true and RestoreMode VirtualMachines, while
			// VirtualMachines gives false and VirtualMachines. Equals is called on restoreMode, so
			// a null mode fails here; the tree checks for null before building requests.
			if (restoreMode.Equals(VSphereRestoreMode.FileFolders))
			{
				isRequestForMount = true;
				this.restoreMode = VSphereRestoreMode.VirtualMachines;
			}
			else
			{
				isRequestForMount = false;
				this.restoreMode = restoreMode;
			}
		}

		/// <summary>
		/// Adds the vSphere browse option and the translated restore mode to the base SOAP object.
		/// </summary>
		public override ObjectBrowseInfo ToSoapObject()
		{
			ObjectBrowseInfo objectBrowseInfo = base.ToSoapObject();
			objectBrowseInfo.RestoreBrowseOption = RestoreBrowseType.VSphere;
			objectBrowseInfo.VSphereJobRestoreMode = restoreMode.VSphereRestoreModes;
			return objectBrowseInfo;
		}
	}
	[Serializable]
	internal class VsphereCatalogBrowseTree : AbstractBrowseTree, ICatalogBrowseTree, IBrowseTree
	{
		private JobReference jobReference;

		private List<uint> safesetIds;

		private ICatalogNodeFactory nodeFactory;

		private VSphereRestoreMode restoreMode;

		/// <summary>
		/// Write-only so a tree built without a mode can receive one later; it must be set before
		/// any root or child load.
		/// </summary>
		public VSphereRestoreMode RestoreMode
		{
			set
			{
				restoreMode = value;
			}
		}

		/// <summary>
		/// The safeset ids are copied into a new list and the count is checked on the copy, so the
		/// caller's sequence is enumerated once and at least one safeset is required.
		/// </summary>
		public VsphereCatalogBrowseTree(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds, VSphereRestoreMode restoreMode)
			: base(agent)
		{
			if (jobReference == null)
			{
				throw new ArgumentNullException("jobReference");
			}
			if (safesetIds == null)
			{
				throw new ArgumentNullException("safesetIds");
			}
			this.jobReference = jobReference;
			this.restoreMode = restoreMode;
			this.safesetIds = new List<uint>(safesetIds);
			if (this.safesetIds.Count == 0)
			{
				throw new ArgumentException("At least one safeset is required.", "safesetIds");
			}
			nodeFactory = new VsphereCatalogNodeFactory(agent, null, jobReference);
		}

		/// <summary>
		/// Leaves the restore mode null, so RestoreMode must be set before loading root or child
		/// nodes.
		/// </summary>
		public VsphereCatalogBrowseTree(IAgentInternal agent, JobReference jobReference, IEnumerable<uint> safesetIds)
			: this(agent, jobReference, safesetIds, null)
		{
		}

		/// <summary>
		/// The root browse starts at an empty location and covers every safeset given to the tree.
		/// </summary>
		protected override ICollection<INode> LoadRootNodes()
		{
			if (restoreMode == null)
			{
				throw new ArgumentException("restore mode is required, please set restore mode to proper value before making this call.");
			}
			VsphereCatalogBrowseRequest browseRequest = new VsphereCatalogBrowseRequest(string.Empty, PageSize, jobReference, safesetIds, restoreMode);
			try
			{
				if (EnablePaging)
				{
					return agent.BrowseCatalog(browseRequest, nodeFactory);
				}
				return agent.BrowseAllCatalog(browseRequest, nodeFactory);
			}
			catch (BamsException ex)
			{
				if (ex.RootCause.ErrorCode == AgentStatusCodes.Errors.CatalogNotFound)
				{
					throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.CatalogNotFound, ex.Message, ex);
				}
				throw new CatalogBrowsingBusinessException(CatalogBrowsingBusinessException.ReasonType.BrowseCatalogFailed, ex.Message, ex);
			}
			catch (Exception ex2)
			{
				throw ex2;
			}
		}

		/// <summary>
		/// Builds a factory with a null parent, so nodes created here have no container link,
		/// unlike those loaded by CatalogVMDKContainerNode.Open; all entries are fetched without
		/// paging.
		/// </summary>
		public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId)
		{
			if (restoreMode == null)
			{
				throw new ArgumentException("restore mode is required, please set restore mode to proper value before making this call.");
			}
			ICatalogNodeFactory nodeFactory = new VsphereCatalogNodeFactory(agent, null, jobReference);
			ICatalogBrowseRequest browseRequest = new VsphereCatalogBrowseRequest(nodeId, PageSize, jobReference, new uint[1] { safesetId }, restoreMode);
			return agent.BrowseAllCatalog(browseRequest, nodeFactory);
		}

		/// <summary>
		/// Sets the requested page on the request before the paged browse so the agent returns that
		/// page of the node's children.
		/// </summary>
		public IEnumerable<INode> GetChildNodes(string nodeId, uint safesetId, uint pageNumber)
		{
			if (restoreMode == null)
			{
				throw new ArgumentException("restore mode is required, please set restore mode to proper value before making this call.");
			}
			ICatalogNodeFactory nodeFactory = new VsphereCatalogNodeFactory(agent, null, jobReference);
			ICatalogBrowseRequest catalogBrowseRequest = new VsphereCatalogBrowseRequest(nodeId, PageSize, jobReference, new uint[1] { safesetId }, restoreMode);
			catalogBrowseRequest.PageNumber = pageNumber;
			ICatalogBrowseRequest browseRequest = catalogBrowseRequest;
			return agent.BrowseCatalog(browseRequest, nodeFactory);
		}
	}
	[Serializable]
	internal class VsphereCatalogNodeFactory : BusinessObject, ICatalogNodeFactory
	{
		private IAgentInternal agent;

		private IContainerNode parent;

		private JobReference jobReference;

		public VsphereCatalogNodeFactory(IAgentInternal agent, IContainerNode parent, JobReference jobReference)
		{
			if (agent == null)
			{
				throw new ArgumentNullException("agent");
			}
			if (jobReference == null)
			{
				throw new ArgumentNullException("jobReference");
			}
			this.agent = agent;
			this.parent = parent;
			this.jobReference = jobReference;
		}

		/// <summary>
		/// The entry type string is parsed into ObjectType, and any parse failure becomes
		/// NotSupportedException with the cause attached. The VM-browseable and VMIncomplete
		/// branches read IsRequestForMount, so they need the request to be a
		/// VsphereCatalogBrowseRequest; the non-browseable VM branch and the VMDK branch do not.
		/// </summary>
		public ICatalogNode Create(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
		{
			if (browseRequest == null)
			{
				throw new ArgumentNullException("browseRequest");
			}
			if (string.IsNullOrEmpty(separator))
			{
				throw new ArgumentException("Cannot be null or empty.", "separator");
			}
			if (entry == null)
			{
				throw new ArgumentNullException("entry");
			}
			ObjectType objectType;
			try
			{
				objectType = EnumParser.Parse<ObjectType>(entry.type);
			}
			catch (Exception ex)
			{
				throw new NotSupportedException("Entry type not supported: " + entry.type, ex);
			}
			VsphereCatalogBrowseRequest vsphereBrowseRequest = browseRequest as VsphereCatalogBrowseRequest;
			// For VM entries, a browseable entry in a normal browse becomes an expandable
			// container, and any other VM entry becomes a CatalogVM. VMIncomplete follows the same
			// rule with the incomplete icon, but only when the entry is both browseable and
			// selectable. Otherwise it becomes an incomplete node in a normal browse and null in a
			// mount browse.
			switch (objectType)
			{
			case ObjectType.VM:
				if (entry.Browseable)
				{
					if (vsphereBrowseRequest.IsRequestForMount)
					{
						return CreateCatalogVM(browseRequest, separator, entry);
					}
					return CreateCatalogVMDKContainerNode(browseRequest, separator, entry);
				}
				return CreateCatalogVM(browseRequest, separator, entry);
			case ObjectType.VMDK:
				return CreateCatalogVMDKNode(browseRequest, separator, entry);
			case ObjectType.VMIncomplete:
				if (entry.Browseable && entry.Selectable)
				{
					if (vsphereBrowseRequest.IsRequestForMount)
					{
						return CreateCatalogVM(browseRequest, separator, entry, IconType.VMIncomplete);
					}
					return CreateCatalogVMDKContainerNode(browseRequest, separator, entry, IconType.VMIncomplete);
				}
				if (!vsphereBrowseRequest.IsRequestForMount)
				{
					return CreateCatalogVMIncompleteNode(browseRequest, separator, entry);
				}
				return null;
			default:
				throw new NotSupportedException("Object type not supported: " + objectType.ToString());
			}
		}

		/// <summary>
		/// The page number is incremented on the same request object, so the returned node
		/// continues from the next page. The node id is the start location ending in a doubled
		/// separator, e.g. "vm1" with "/" gives "vm1//" and an empty start gives "/".
		/// </summary>
		public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
		{
			if (browseRequest == null)
			{
				throw new ArgumentNullException("browseRequest");
			}
			if (position == null)
			{
				throw new ArgumentNullException("position");
			}
			string nodeId = CreateMoreNodeId(browseRequest.StartLocation, position.separator);
			browseRequest.IncrementPageNumber();
			// Uses the first safeset of the request; an empty safeset list would fail at the
			// index, which the tree constructor prevents for its own requests.
			List<uint> safesetIds = new List<uint>(((ICatalogBrowseRequest)browseRequest).SafesetIds);
			uint safesetId = safesetIds[0];
			return new CatalogMore(nodeId, safesetId, agent, parent, browseRequest);
		}

		private string CreateMoreNodeId(string startLocation, string separator)
		{
			string nodeId = startLocation;
			if (nodeId != string.Empty && !nodeId.EndsWith(separator))
			{
				nodeId += separator;
			}
			nodeId += separator;
			return nodeId;
		}

		private CatalogVMDKContainerNode CreateCatalogVMDKContainerNode(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
		{
			return CreateCatalogVMDKContainerNode(browseRequest, separator, entry, IconType.VM);
		}

		/// <summary>
		/// Arguments are positional: the separator-terminated path becomes the id, the internal
		/// name is empty, the entry name becomes the internal path, and the path without trailing
		/// separator becomes the display path. For example, start "" with name "vm1" and "/" gives
		/// id "vm1/" and display path "vm1". The modification time is always null.
		/// </summary>
		private CatalogVMDKContainerNode CreateCatalogVMDKContainerNode(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry, IconType iconType)
		{
			string nodeId = CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
			string id = string.Empty;
			string displayName = entry.spec.displayName;
			string name = entry.spec.name;
			string internalPath = nodeId;
			if (!nodeId.EndsWith(separator))
			{
				nodeId += separator;
			}
			return new CatalogVMDKContainerNode(nodeId, id, displayName, name, internalPath, entry.safesetId, default(DateTime?), entry.size, iconType, jobReference, agent, ((VsphereCatalogBrowseRequest)browseRequest).RestoreMode, parent);
		}

		/// <summary>
		/// The id ends with the separator, while both paths are the start location, i.e. the
		/// containing path. For example, start "vm1/" with name "disk1" gives id "vm1/disk1/" and
		/// paths "vm1/".
		/// </summary>
		private CatalogVMDKNode CreateCatalogVMDKNode(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
		{
			string nodeId = CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
			string internalName = entry.spec.name;
			string displayName = entry.spec.displayName;
			string internalPath = browseRequest.StartLocation;
			string displayPath = internalPath;
			if (!nodeId.EndsWith(separator))
			{
				nodeId += separator;
			}
			return new CatalogVMDKNode(nodeId, internalName, displayName, internalPath, displayPath, entry.safesetId, default(DateTime?), entry.size, agent, parent);
		}

		private CatalogVM CreateCatalogVM(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
		{
			return CreateCatalogVM(browseRequest, separator, entry, IconType.VM);
		}

		/// <summary>
		/// Reads metadata from the entry's named lists. The operating system is the first value
		/// when the list has any values, and backup applications are copied in full. The recovery
		/// appliance list is read as name at index 0 and type at index 1, so it needs at least two
		/// values; an unknown type string falls back to Unknown.
		/// </summary>
		private CatalogVM CreateCatalogVM(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry, IconType iconType)
		{
			string nodeId = CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
			string id = string.Empty;
			string displayName = entry.spec.displayName;
			string name = entry.spec.name;
			string internalPath = nodeId;
			if (!nodeId.EndsWith(separator))
			{
				nodeId += separator;
			}
			string operatingSystem = string.Empty;
			List<string> backupApplications = new List<string>();
			NamedLists namedLists = new CustomInfo(entry.customInfo).NamedLists;
			NamedList operatingSystemList = namedLists[VSphereCatalogMetadataItems.OperatingSystem.ToString()];
			if (operatingSystemList != null && operatingSystemList.values != null && operatingSystemList.values.Length != 0)
			{
				operatingSystem = operatingSystemList.values[0];
			}
			NamedList backupApplicationsList = namedLists[VSphereCatalogMetadataItems.BackupApplications.ToString()];
			if (backupApplicationsList != null && backupApplicationsList.values != null)
			{
				backupApplications = new List<string>(backupApplicationsList.values);
			}
			RecoveryApplianceType recoveryApplianceType = RecoveryApplianceType.Unknown;
			string recoveryApplianceName = string.Empty;
			NamedList recoveryApplianceList = namedLists[VSphereCatalogMetadataItems.RecoveryAppliance.ToString()];
			if (recoveryApplianceList != null && recoveryApplianceList.values != null)
			{
				List<string> values = new List<string>(recoveryApplianceList.values);
				recoveryApplianceName = values[0];
				recoveryApplianceType = EnumParser.Parse<RecoveryApplianceType>(values[1], RecoveryApplianceType.Unknown);
			}
			return new CatalogVM(nodeId, id, displayName, name, internalPath, entry.safesetId, default(DateTime?), entry.size, iconType, operatingSystem, backupApplications, recoveryApplianceType, recoveryApplianceName, agent, parent);
		}

		/// <summary>
		/// Ids and paths are built as for the VM nodes: the id ends with the separator, the
		/// internal name is empty and the display path lacks the trailing separator.
		/// </summary>
		private CatalogVMIncompleteNode CreateCatalogVMIncompleteNode(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
		{
			string nodeId = CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
			string id = string.Empty;
			string displayName = entry.spec.displayName;
			string name = entry.spec.name;
			string internalPath = nodeId;
			if (!nodeId.EndsWith(separator))
			{
				nodeId += separator;
			}
			return new CatalogVMIncompleteNode(nodeId, id, displayName, name, internalPath, entry.safesetId, default(DateTime?), entry.size, agent, parent);
		}

		/// <summary>
		/// Inserts a separator only when the start is non-empty and lacks one, e.g. ("vm1", "/",
		/// "d") and ("vm1/", "/", "d") both give "vm1/d", and ("", "/", "vm1") gives "vm1".
		/// </summary>
		private string CreateNodeId(string startLocation, string separator, string name)
		{
			string nodeId = startLocation;
			if (nodeId != string.Empty && !nodeId.EndsWith(separator))
			{
				nodeId += separator;
			}
			return nodeId + name;
		}
	}
}
