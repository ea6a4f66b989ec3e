using System;
using System.Collections.Generic;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	/// <summary>
	/// One backup of a job on its vault.
	/// </summary>
	[Serializable]
	public class Safeset
	{
		internal Safeset(SafesetInfo safesetInfo)
		{
			Id = safesetInfo.id;
			BackupTime = safesetInfo.backupTime;
			IsEncrypted = safesetInfo.encrypted;
			SafesetStatusType status;
			if (Enum.TryParse(safesetInfo.status, true, out status))
			{
				StatusType = status;
			}
		}

		public uint Id { get; private set; }

		public DateTime BackupTime { get; private set; }

		public bool IsEncrypted { get; private set; }

		/// <summary>
		/// Null when the agent reports a status this console does not know.
		/// </summary>
		public SafesetStatusType? StatusType { get; private set; }

		/// <summary>
		/// Newest first: the highest safeset number comes first.
		/// </summary>
		internal class SafesetCompare : IComparer<Safeset>
		{
			public int Compare(Safeset x, Safeset y)
			{
				return y.Id.CompareTo(x.Id);
			}
		}
	}
}
