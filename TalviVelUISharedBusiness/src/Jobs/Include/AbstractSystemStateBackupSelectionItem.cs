using System;

using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that represents a system state of some kind.
	/// </summary>
	[Serializable]
	public abstract class AbstractSystemStateBackupSelectionItem : NormalBackupSelectionItem
	{
		/// <summary>
		/// This constructor is used by the XML serializer. DO NOT USE.
		/// </summary>
		protected AbstractSystemStateBackupSelectionItem()
		{
		}

		/// <summary>
		/// Constructs an item representing system state of some kind.
		/// </summary>
		/// <param name="selectionItemType">Either include or exclude.</param>
		/// <param name="type">Type of system state.</param>
		/// <exception cref="BackupSelectionItemBusinessException"></exception>
		protected AbstractSystemStateBackupSelectionItem
			(SelectionItemType selectionItemType, NodeType type)
		{
			// The check runs before any property is set, so an excluded system state never yields
			// a partially built item.
			if (selectionItemType == SelectionItemType.Excluded)
			{
				throw new BackupSelectionItemBusinessException(BackupSelectionItemBusinessException.ReasonType.CannotExcludeSystemState);
			}

			// Every system state item starts at the system state browse tree root; the node type
			// only changes the container label.
			StartLocation = SystemStateBrowseTree.RootId;

			DisplayContainer = SystemStateNodeFactory.GetDisplayName(type);
			DisplayName = "";

			// System state selections carry no container wildcard, so the filter is always empty
			// rather than null.
			ContainerFilter = "";
		}
	}
}
