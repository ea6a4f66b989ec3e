using System;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	/// <summary>
	/// A node of a safeset's catalog picked for a restore, included or excluded; the agent gets it
	/// as an object selector at the node's path.
	/// </summary>
	[Serializable]
	public class RestoreSelectionItem
	{
		protected bool recursive;

		private readonly ObjectType objectType;
		private readonly string displayName;
		private readonly string displayPath;
		private readonly string internalName;
		private readonly string internalPath;

		/// <summary>
		/// An included item that stands for no catalog node.
		/// </summary>
		protected RestoreSelectionItem()
		{
			SelectionType = SelectionItemType.Included;
		}

		public RestoreSelectionItem(ICatalogNode node, bool recursive, SelectionItemType selectionType)
			: this(node, recursive, selectionType, ObjectType.Undefined)
		{
		}

		internal RestoreSelectionItem(ICatalogNode node, bool recursive, SelectionItemType selectionType, ObjectType objectType)
		{
			if (null == node)
			{
				throw new ArgumentNullException("node");
			}

			this.recursive = recursive;
			this.objectType = objectType;
			SelectionType = selectionType;
			NodeId = node.Id;
			NodeType = node.NodeType;
			SafesetId = node.SafesetId;
			Size = node.Size;
			ModifiedTime = node.ModificationTime;
			displayName = node.DisplayName;
			displayPath = node.DisplayPath;
			internalName = node.InternalName;
			internalPath = node.InternalPath;
		}

		public SelectionItemType SelectionType { get; set; }

		public string NodeId { get; private set; }

		public NodeType NodeType { get; private set; }

		public uint SafesetId { get; private set; }

		public FileSize Size { get; private set; }

		public DateTime? ModifiedTime { get; private set; }

		public virtual string DisplayContainer
		{
			get { return displayPath; }
		}

		public virtual string DisplayItem
		{
			get { return displayName; }
		}

		internal virtual ObjectSelector ToSoapObject()
		{
			ObjectSelector selector = new ObjectSelector();
			selector.startLocation = internalPath;
			selector.recursive = recursive;
			selector.specs = new ObjectSpec[] { new ObjectSpec(objectType, internalName) };
			selector.specs[0].displayName = displayName;
			return selector;
		}

		public RestoreSelectionItem Clone()
		{
			return (RestoreSelectionItem)MemberwiseClone();
		}

		/// <summary>
		/// The same node of the same safeset, selected the same way.
		/// </summary>
		public virtual bool Equals(RestoreSelectionItem other)
		{
			return other != null && other.GetType() == GetType() && other.SelectionType == SelectionType &&
				other.NodeId == NodeId && other.SafesetId == SafesetId && other.recursive == recursive;
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as RestoreSelectionItem);
		}

		public override int GetHashCode()
		{
			return (NodeId ?? string.Empty).GetHashCode() ^ SafesetId.GetHashCode() ^ SelectionType.GetHashCode();
		}
	}
}
