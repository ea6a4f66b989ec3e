using System;
using TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	/// <summary>
	/// A whole virtual machine of a safeset's catalog.
	/// </summary>
	[Serializable]
	public class RestoreVMSelectionItem : RestoreSelectionItem
	{
		public RestoreVMSelectionItem(ICatalogVMNode node, SelectionItemType selectionType)
			: base(node, true, selectionType, ObjectType.VM)
		{
		}
	}
}
