/*
 * A selection item for Exchange 2003 nodes. It always selects its node recursively as an inclusion
 * and becomes one ObjectSelector whose only spec is named by the node's internal name.
 */
using System;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	internal class RestoreExchange2003SelectionItem : RestoreSelectionItem
	{
		private ObjectType objType;
		private string displayName;
		private string displayPath;
		private string internalName;
		private string internalPath;

        public RestoreExchange2003SelectionItem(ICatalogNode node)
            : base(node, true, SelectionItemType.Included)
        {
            // Only the root, information store, storage group and mailbox folder node types are
            // accepted; any other type throws before fields are set.
            if (node.NodeType != NodeType.Exchange2003 &&
                node.NodeType != NodeType.Exchange2003MSInfoStore &&
                node.NodeType != NodeType.Exchange2003StorageGroup &&
                node.NodeType != NodeType.Exchange2003MailBoxFolder)
            {
                throw new ArgumentException("Wrong node type");
            }

            displayName = node.DisplayName;
            displayPath = node.DisplayPath;
            internalPath = node.InternalPath;
            internalName = node.InternalName;
            // The root node maps to the StorageGroup object type and the other three to
            // StoreFolder. Because the check above limits the types, every case here assigns
            // objType.
            switch (node.NodeType)
            {
                case NodeType.Exchange2003:
                    objType = ObjectType.StorageGroup;
                    break;
                case NodeType.Exchange2003MSInfoStore:
                case NodeType.Exchange2003StorageGroup:
                case NodeType.Exchange2003MailBoxFolder:
                    objType = ObjectType.StoreFolder;
                    break;
            }
        }

		public override string DisplayContainer
		{
			get { return displayPath; }
		}

		public override string DisplayItem
		{
			get { return displayName; }
		}

		private string InternalName
		{
			get { return internalName; }
		}

		internal override ObjectSelector ToSoapObject()
		{
			ObjectSelector selector = new ObjectSelector();
			selector.recursive = recursive;
			selector.startLocation = internalPath;
			selector.specs = new ObjectSpec[] { new ObjectSpec(objType, internalName) };
			// The spec's display name is also set to the internal name, not to displayName.
			selector.specs[0].displayName = internalName;

			return selector;
		}
	}
}
