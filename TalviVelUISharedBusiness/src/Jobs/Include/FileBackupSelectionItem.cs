using System;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	/// <summary>
	/// An include selection item that contains information about a single file.
	/// </summary>
	[Serializable]
	public class FileBackupSelectionItem : NormalBackupSelectionItem
	{
		/// <summary>
		/// A file is a single non recursive item, so the given containerFilter is ignored and
		/// stored as empty.
		/// </summary>
		internal FileBackupSelectionItem(string containerFilter, string displayPath,
			string displayName, string internalPath, string internalName)
		{
			DisplayContainer = displayPath;
			DisplayName = displayName;
			StartLocation = internalPath;
			ContainerFilter = String.Empty;
			InternalName = internalName;
			Recursive = false;
		}
	}
}
