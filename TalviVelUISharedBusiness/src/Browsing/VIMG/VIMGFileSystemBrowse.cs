/*
 * Builds the volume-image browse tree by merging several feature-gated root entries with the
 * agent's own object listing, and routes child expansion to the matching tree. LoadRootNodes asks
 * the agent's feature flags which extra roots to add: the entire-machine entry, then
 * bare-metal-restore roots, then application-awareness roots. The volume-image objects from an
 * agent browse are appended after them. GetChildNodes decides where a request goes by comparing
 * the node id to the two fixed root ids. Volume-image requests go to the agent with a
 * VIMGFileSystemBrowseRequest, and the other two go to freshly built trees. VIMGContainer is a
 * volume-image node whose Id and InternalPath fall back to its internal name depending on its data
 * type.
 */
using TalviVel.Shared;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing.ApplicationAwareness;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Utility;
using System;
using System.Collections.Generic;
using IncludeDataSourceType = TalviVel.UI.Shared.Business.Jobs.Include.DataSourceType;

namespace TalviVel.UI.Shared.Business.Browsing.VIMG
{
	[Serializable]
	internal class VIMGContainer : AbstractNode, IContainerNode, IExpandableNode, INode
	{
		protected bool selected;

		protected bool opened;

		protected bool loaded;

		protected List<INode> children;

		protected DataSourceType dataType;

		public IEnumerable<INode> Children => throw new NotImplementedException();

		public bool Opened => throw new NotImplementedException();

		public bool Selected
		{
			get
			{
				return selected;
			}
			set
			{
				// Notification fires only on an actual change, so assigning the current value
				// again stays silent.
				if (selected != value)
				{
					selected = value;
					NotifyPropertyChanged("Selected");
				}
			}
		}

		public override IconType IconType => IconType.VolumeImage;

		public override NodeType NodeType => NodeType.VolumeImage;

		/// <summary>
		/// Only for application-awareness data does an empty stored path fall back to the internal
		/// name plus a backslash, e.g. name "C:" gives "C:\"; for any other data type the stored
		/// path is returned as is, even when empty.
		/// </summary>
		public override string InternalPath
		{
			get
			{
				if (dataType.Equals(DataSourceType.ApplicationAwareness))
				{
					if (!string.IsNullOrEmpty(internalPath))
					{
						return internalPath;
					}
					return InternalName + "\\";
				}
				return internalPath;
			}
		}

		public override string InternalName => internalName;

		/// <summary>
		/// For volume-image data an empty id falls back to the internal name plus a backslash, so a
		/// node built with id "" and name "D:" reports "D:\"; other data types return the stored id
		/// unchanged.
		/// </summary>
		public override string Id
		{
			get
			{
				if (dataType.Equals(DataSourceType.VolumeImage))
				{
					if (!string.IsNullOrEmpty(id))
					{
						return id;
					}
					return InternalName + "\\";
				}
				return id;
			}
		}

		public VIMGContainer(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
			: base(id, internalName, displayName, internalPath, displayPath, agent, parent)
		{
			selected = false;
			opened = false;
			loaded = false;
			children = new List<INode>();
			// Defaults to volume-image data, so the Id fallback applies and the InternalPath
			// fallback does not unless a subclass changes dataType.
			dataType = DataSourceType.VolumeImage;
		}

		public void UnselectAll()
		{
			throw new NotImplementedException();
		}

		public void Open()
		{
			throw new NotImplementedException();
		}

		public void Open(Credentials credentials)
		{
			throw new NotImplementedException();
		}

		public void OpenMore(IExpandableNode more)
		{
			throw new NotImplementedException();
		}

		public void Close()
		{
			throw new NotImplementedException();
		}
	}
	/// <summary>
	/// Browse request that tags a start location and page size with the volume-image data source
	/// type for the agent.
	/// </summary>
	[Serializable]
	internal class VIMGFileSystemBrowseRequest : AbstractObjectBrowseRequest
	{
		public override DataSourceType DataSourceType => DataSourceType.VolumeImage;

		public VIMGFileSystemBrowseRequest(string startLocation, uint pageSize)
			: base(startLocation, pageSize)
		{
		}
	}
	[Serializable]
	internal class VIMGFileSystemBrowseTree : AbstractBrowseTree, IObjectBrowseTree, IBrowseTree
	{
		/// <summary>
		/// Factory built with a null parent and reused for both the root listing and volume-image
		/// child listings.
		/// </summary>
		private readonly INodeFactory nodeFactory;

		internal VIMGFileSystemBrowseTree(IAgentInternal agent)
			: base(agent)
		{
			nodeFactory = new VIMGNodeFactory(agent, null);
		}

		/// <summary>
		/// Root order is fixed: entire-machine entry, bare-metal-restore roots,
		/// application-awareness roots, then the agent's volume-image listing, each group added
		/// only when its feature flag (or, for the listing, always) allows.
		/// </summary>
		protected override ICollection<INode> LoadRootNodes()
		{
			try
			{
				List<INode> list = new List<INode>();
				if (agent.AgentFeatures.SupportsBackupEntireMachine)
				{
					INode item = nodeFactory.Create(DataSourceType.VolumeImage, NodeType.BackupEntireMachine);
					list.AddRange(new List<INode> { item });
				}
				if (agent.AgentFeatures.SupportsBareMetalRestore)
				{
					BareMetalRestoreBrowseTree bareMetalRestoreBrowseTree = new BareMetalRestoreBrowseTree(agent);
					IEnumerable<INode> rootNodes = bareMetalRestoreBrowseTree.RootNodes;
					list.AddRange(rootNodes);
				}
				if (agent.AgentFeatures.SupportsApplicationAwareness)
				{
					ApplicationAwarenessBrowseTree applicationAwarenessBrowseTree = new ApplicationAwarenessBrowseTree(agent);
					IEnumerable<INode> rootNodes2 = applicationAwarenessBrowseTree.RootNodes;
					list.AddRange(rootNodes2);
				}
				// An empty start location requests the top level of the volume-image listing.
				VIMGFileSystemBrowseRequest vIMGFileSystemBrowseRequest = new VIMGFileSystemBrowseRequest(string.Empty, PageSize);
				// EnablePaging chooses between the paged browse call and the call that fetches
				// every object.
				if (EnablePaging)
				{
					ICollection<INode> collection = agent.BrowseObjects(vIMGFileSystemBrowseRequest, nodeFactory);
					list.AddRange(collection);
				}
				else
				{
					ICollection<INode> collection2 = agent.BrowseAllObjects(vIMGFileSystemBrowseRequest, nodeFactory);
					list.AddRange(collection2);
				}
				return list;
			}
			catch (BamsException ex)
			{
				throw new BrowseBusinessException(BrowseBusinessException.ReasonType.LoadBackupRootNodesFailed, ex.Message, ex);
			}
		}

		/// <summary>
		/// Matches the id exactly against the two fixed root ids; any other id, including ids below
		/// those roots, is treated as volume-image.
		/// </summary>
		internal static IncludeDataSourceType getDataSourceType(string id)
		{
			IncludeDataSourceType result;
			if (id == BareMetalRestoreBrowseTree.RootId)
			{
				result = IncludeDataSourceType.BMR;
			}
			else if (id == ApplicationAwarenessBrowseTree.RootId)
			{
				result = IncludeDataSourceType.APPLICATIONAWARENESS;
			}
			else
			{
				result = IncludeDataSourceType.VOLUMEIMAGE;
			}
			return result;
		}

		/// <summary>
		/// The credentials argument is not used; bare-metal-restore and application-awareness
		/// expansions are delegated with null credentials.
		/// </summary>
		public IEnumerable<INode> GetChildNodes(string nodeId, Credentials credentials)
		{
			IEnumerable<INode> result = null;
			IncludeDataSourceType dataSourceType = getDataSourceType(nodeId);
			switch (dataSourceType)
			{
			case IncludeDataSourceType.VOLUMEIMAGE:
			{
				VIMGFileSystemBrowseRequest browseRequest2 = new VIMGFileSystemBrowseRequest(nodeId, PageSize);
				if (EnablePaging)
				{
					result = agent.BrowseObjects(browseRequest2, nodeFactory);
				}
				else
				{
					result = agent.BrowseAllObjects(browseRequest2, nodeFactory);
				}
				break;
			}
			case IncludeDataSourceType.BMR:
			{
				// A new tree is built on every call, so nothing is cached between expansions.
				BareMetalRestoreBrowseTree bareMetalRestoreBrowseTree = new BareMetalRestoreBrowseTree(agent);
				result = bareMetalRestoreBrowseTree.GetChildNodes(nodeId, null);
				break;
			}
			case IncludeDataSourceType.APPLICATIONAWARENESS:
			{
				ApplicationAwarenessBrowseTree applicationAwarenessBrowseTree = new ApplicationAwarenessBrowseTree(agent);
				result = applicationAwarenessBrowseTree.GetChildNodes(nodeId, null);
				break;
			}
			}
			return result;
		}

		public IEnumerable<INode> GetChildNodes(string nodeId, uint pageNumber, Credentials credentials)
		{
			throw new NotImplementedException();
		}
	}
}
