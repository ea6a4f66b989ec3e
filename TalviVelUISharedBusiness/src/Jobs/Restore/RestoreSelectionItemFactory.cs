using System;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	/// <summary>
	/// Makes the restore item of a catalog node; a container is restored with its content.
	/// </summary>
	public class RestoreSelectionItemFactory
	{
		private readonly SelectionItemType selectionType;

		public RestoreSelectionItemFactory(SelectionItemType selectionType)
		{
			this.selectionType = selectionType;
		}

		public RestoreSelectionItem Create(ICatalogNode node)
		{
			if (null == node)
			{
				throw new ArgumentNullException("node");
			}

			ICatalogVMNode vmNode = node as ICatalogVMNode;
			if (vmNode != null)
			{
				return new RestoreVMSelectionItem(vmNode, selectionType);
			}

			switch (node.NodeType)
			{
				case NodeType.Exchange2003:
				case NodeType.Exchange2003MSInfoStore:
				case NodeType.Exchange2003StorageGroup:
				case NodeType.Exchange2003MailBoxFolder:
					return new RestoreExchange2003SelectionItem(node);
				case NodeType.Device:
					return new RestoreDeviceSelectionItem(node, Pattern.Wildcard, null, true, selectionType);
				default:
					return new RestoreSelectionItem(node, node is IContainerNode, selectionType, GetObjectType(node.NodeType));
			}
		}

		private static ObjectType GetObjectType(NodeType nodeType)
		{
			switch (nodeType)
			{
				case NodeType.File:
					return ObjectType.File;
				case NodeType.Folder:
					return ObjectType.Directory;
				case NodeType.SqlInstance:
					return ObjectType.SQLInstance;
				case NodeType.SqlDatabase:
					return ObjectType.SQLDatabase;
				case NodeType.VMDK:
					return ObjectType.VMDK;
				case NodeType.VMDKContainer:
					return ObjectType.VM;
				case NodeType.VolumeImage:
					return ObjectType.VolumeImageVolume;
				case NodeType.Exchange2007Server:
					return ObjectType.objectExchange2007Server;
				case NodeType.Exchange2007StorageGroup:
					return ObjectType.objectExchange2007StorageGroup;
				case NodeType.Exchange2007Database:
					return ObjectType.objectExchange2007Database;
				case NodeType.Exchange2010Server:
					return ObjectType.objectExchange2010Server;
				case NodeType.Exchange2010Database:
					return ObjectType.objectExchange2010Database;
				default:
					return ObjectType.Undefined;
			}
		}
	}
}
