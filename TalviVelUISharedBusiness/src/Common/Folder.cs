using System;

namespace TalviVel.UI.Shared.Business.Common
{
	/// <summary>
	/// A folder on the agent, known by its path.
	/// </summary>
	[Serializable]
	public class Folder
	{
		public Folder(string value)
		{
			this.Value = value;
		}

		public string Value { get; private set; }
	}
}
