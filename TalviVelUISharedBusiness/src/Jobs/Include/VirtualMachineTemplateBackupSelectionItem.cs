using System;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that contains information about a virtual machine templates.
	/// </summary>
	[Serializable]
	public class VirtualMachineTemplateBackupSelectionItem : NormalBackupSelectionItem
	{
		/// <summary>
		/// One template: the name is both label and container, never recursive.
		/// </summary>
		internal VirtualMachineTemplateBackupSelectionItem(string displayName, string internalPath,
			string internalName)
		{
			DisplayContainer = displayName;
			DisplayName = displayName;
			InternalName = internalName;
			ContainerFilter = string.Empty;
			StartLocation = internalPath;
			Recursive = false;
			Type = BackupSelectionObjectType.VMTemplate;
		}
	}
}
