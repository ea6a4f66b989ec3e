using System;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	/// <summary>
	/// Where a restore reads its safesets: the vault, by its computer id, or an alternate
	/// location, by its path.
	/// </summary>
	[Serializable]
	public class SafesetLocation
	{
		public SafesetLocation(SafesetLocationType locationType, string internalName)
		{
			LocationType = locationType;
			InternalName = internalName;
		}

		public SafesetLocationType LocationType { get; private set; }

		public string InternalName { get; private set; }
	}
}
