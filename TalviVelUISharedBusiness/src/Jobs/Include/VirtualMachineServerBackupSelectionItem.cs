/*
 * Describes a selection of a virtual machine server, built from browse values or an agent
 * ObjectSelector. Both constructors make a VMServer-typed item with an empty container filter.
 * Both pass the display container through SetDisplayContainer, which swaps the placeholder server
 * name for a localised default.
 */
using System;
using System.Linq;

using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Resources;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that contains information about a virtual machine server.
	/// </summary>
	[Serializable]
	public class VirtualMachineServerBackupSelectionItem : NormalBackupSelectionItem
	{
		/// <summary>
		/// The raw name that marks the default server. It is never shown directly and is replaced
		/// by SharedResource.VMServerDefaultName.
		/// </summary>
		private static readonly string VMServerDefaultString = "$VM$";

		internal VirtualMachineServerBackupSelectionItem(string containerFilter, string displayName, string internalPath, string internalName)
		{
			SetDisplayContainer(displayName);
			// Without a filter, the item shows "*" and keeps the given internal name. With a
			// filter such as "web*", the filter is used for both names. ContainerFilter is always
			// left empty, because the filter lives in the names instead.
			if (string.IsNullOrEmpty(containerFilter))
			{
				DisplayName = "*";
				InternalName = internalName;
			}
			else
			{
				DisplayName = containerFilter;
				InternalName = containerFilter;
			}
			ContainerFilter = string.Empty;
			StartLocation = internalPath;
			Recursive = true;
			Type = BackupSelectionObjectType.VMServer;
		}

		internal VirtualMachineServerBackupSelectionItem(ObjectSelector objectSelector)
		{
			Type = BackupSelectionObjectType.VMServer;
			DisplayName = objectSelector.specs[0].displayName;
			SetDisplayContainer(objectSelector.displayLocation.Last().displayName);
			InternalName = objectSelector.specs[0].name;
			Recursive = objectSelector.recursive;
			StartLocation = objectSelector.startLocation;
			ContainerFilter = string.Empty;
		}
		
		/// <summary>
		/// Only an exact match with the placeholder is swapped; every other name is used unchanged.
		/// </summary>
		private void SetDisplayContainer(string displayName)
		{
			if (displayName == VMServerDefaultString)
				DisplayContainer = SharedResource.VMServerDefaultName;
			else
				DisplayContainer = displayName;
		}
	}
}
