/*
 * System state selection item that passes the SystemState node type to its base and then selects
 * everything by setting the internal name to "*".
 */
using System;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	[Serializable]
	public class SystemStateBackupSelectionItem : AbstractSystemStateBackupSelectionItem
	{
		public SystemStateBackupSelectionItem(SelectionItemType selectionItemType) : base(selectionItemType, NodeType.SystemState)
		{
			InternalName = "*";
		}
	}
}
