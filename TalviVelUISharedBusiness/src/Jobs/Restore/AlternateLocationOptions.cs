using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	/// <summary>
	/// A restore to another folder than the original, optionally recreating the original
	/// subfolders under it.
	/// </summary>
	[Serializable]
	public class AlternateLocationOptions
	{
		public AlternateLocationOptions(Folder location, bool createSubdirectories)
		{
			if (null == location)
			{
				throw new ArgumentNullException("location");
			}

			Location = location;
			CreateSubdirectories = createSubdirectories;
		}

		public Folder Location { get; private set; }

		public bool CreateSubdirectories { get; private set; }
	}
}
