/*
 * Turns a browsed file-system folder or device into a selection with an item filter and an
 * optional folder filter.
 */
using System;
using System.Linq;

using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that is a file system folder.
	/// </summary>
	[Serializable]
	public class FolderBackupSelectionItem : NormalBackupSelectionItem
	{
		internal FolderBackupSelectionItem(IAgent agent, string containerFilter, string itemFilter, bool recursive,
			string displayPath, string internalPath)
		{
			// The agent is only dereferenced here, so it may be null when an item filter is
			// supplied. The resolved filter serves as both DisplayName and InternalName.
			if (String.IsNullOrEmpty(itemFilter))
			{
				itemFilter = agent.GetFileSystemDefaultFilter();
			}

			// A null folder filter is stored as empty. More than one '*', as in "*a*", throws.
			if (containerFilter == null)
			{
				containerFilter = String.Empty;
			}
			else if (containerFilter.Count(c => c == '*') > 1)
			{
				throw new BackupSelectionItemBusinessException(BackupSelectionItemBusinessException.ReasonType.OnlyOneWildCardIsAllowedInFolderFilter);
			}

			DisplayContainer = displayPath;
			DisplayName = itemFilter;
			StartLocation = internalPath;
			ContainerFilter = containerFilter;
			InternalName = itemFilter;
			Recursive = recursive;
		}
	}
}
