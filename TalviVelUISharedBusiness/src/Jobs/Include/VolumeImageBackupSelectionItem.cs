/*
 * Describes one volume in a volume image selection. Both constructors leave StartLocation empty
 * and show the volume's internal name as the container.
 */
using System;

using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Browsing;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that contains information about a volume.
	/// </summary>
	[Serializable]
	public class VolumeImageBackupSelectionItem : NormalBackupSelectionItem
	{
		internal VolumeImageBackupSelectionItem(string displayName, string internalPath)
		{
			// The internal path doubles as the shown container and as InternalName, and the item
			// is never recursive.
			DisplayContainer = internalPath;
			DisplayName = displayName;
			StartLocation = string.Empty;
			ContainerFilter = string.Empty;
			InternalName = internalPath;
			Recursive = false;
			Type = BackupSelectionObjectType.VolumeImageVolume;
		}

		internal VolumeImageBackupSelectionItem(ObjectSelector objectSelector): base(objectSelector)
		{
			// This runs after the base has filled the fields from the selector. It clears the
			// start location and replaces the container with the first spec's name.
			StartLocation = string.Empty;
            DisplayContainer = objectSelector.specs[0].name;
		}
	}
}
