using System;

using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that contains information about a vm sphere item.
	/// </summary>
	[Serializable]
	public class VSphereBackupSelectionItem : NormalBackupSelectionItem
	{
		internal VSphereBackupSelectionItem(ObjectSelector objectSelector)
		{
			Type = new BackupSelectionObjectType(objectSelector.specs[0].Type);
			DisplayName = objectSelector.specs[0].displayName;
			DisplayContainer = DisplayName;
			InternalName = objectSelector.specs[0].name;
			Recursive = objectSelector.recursive;
			StartLocation = objectSelector.startLocation;
			ContainerFilter = string.Empty;
		}
	}
}
