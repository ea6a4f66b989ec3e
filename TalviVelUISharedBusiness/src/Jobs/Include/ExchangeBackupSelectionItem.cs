/*
 * Describes an Exchange selection, built either from browse-tree values or from an agent
 * ObjectSelector. Both routes start from a recursive item typed ExchangeVssServer. The folder
 * filter may hold at most one '*': for example, "Mail*" is accepted, while "*Mail*" throws
 * OnlyOneWildCardIsAllowedInFolderFilter. Subclasses call these constructors and then override
 * Type and other fields.
 */
using System;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that contains information about a single exchange database.
	/// </summary>
	[Serializable]
	public class ExchangeBackupSelectionItem : NormalBackupSelectionItem
	{
		/// <summary>
		/// The node's name becomes the container, and "*.*" with Recursive set to true selects
		/// everything beneath it.
		/// </summary>
		internal ExchangeBackupSelectionItem(string displayName, string internalPath, string internalName)
		{
			DisplayContainer = displayName;
			DisplayName = "*.*";
			InternalName = internalName;
			ContainerFilter = String.Empty;
			StartLocation = internalPath;
			Recursive = true;
			Type = BackupSelectionObjectType.ExchangeVssServer;
		}

		internal ExchangeBackupSelectionItem(string containerFilter, string displayName, string internalPath, string internalName)
			: this(displayName, internalPath, internalName)
		{
			// This runs after the chained constructor has set ContainerFilter to empty. A null
			// filter is normalised to empty, and a rejected filter throws before the field is
			// replaced.
			if (containerFilter == null)
			{
				containerFilter = String.Empty;
			}
			else if (containerFilter.Count(c => c == '*') > 1)
			{
				throw new BackupSelectionItemBusinessException(BackupSelectionItemBusinessException.ReasonType.OnlyOneWildCardIsAllowedInFolderFilter);
			}
			ContainerFilter = containerFilter;
		}

		internal ExchangeBackupSelectionItem(ObjectSelector objectSelector)
		{
			// The container shown to the user is the last entry of the selector's display location
			// path.
			DisplayContainer = objectSelector.displayLocation.Last().displayName;
			DisplayName = objectSelector.specs[0].displayName;
			InternalName = objectSelector.specs[0].name;
			Recursive = objectSelector.recursive;
			StartLocation = objectSelector.startLocation;

			if (objectSelector.containerSpecs != null)
			{
				// Only the first container spec is read, and it is held to the same one-wildcard
				// limit as the browse-tree path.
				string containerFilter = objectSelector.containerSpecs[0].name;
				if (containerFilter.Count(c => c == '*') > 1)
				{
					throw new BackupSelectionItemBusinessException(BackupSelectionItemBusinessException.ReasonType.OnlyOneWildCardIsAllowedInFolderFilter);
				}
				ContainerFilter = containerFilter;
			}
			else
			{
				ContainerFilter = string.Empty;
			}

			Type = BackupSelectionObjectType.ExchangeVssServer;
		}
	}
}
