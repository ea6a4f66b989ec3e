/*
 * Describes what a desktop agent supports: no selectable compression levels, encryption limited to
 * none or AES, and no retry of failed jobs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Jobs.Encryption;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Schedule;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Agents
{
	[System.Serializable]
	internal class DesktopAgentFeatures : AgentFeatures
	{
		#region constructors
		public DesktopAgentFeatures(DesktopAgent desktopAgent) : base(desktopAgent)
		{
		}
		#endregion //constructors

		#region public methods
		
		/// <summary>Supported compression levels</summary>
		public override ReadOnlyCollection<CompressionLevel> SupportedCompressionLevels
		{
				get
				{
					// Returns an empty collection, built anew on each read, so callers find no
					// compression level to offer.
					return new ReadOnlyCollection<CompressionLevel>(new List<CompressionLevel>());
				}
		}

		/// <summary>supported encryption methods</summary>
		public override ReadOnlyCollection<EncryptionType> SupportedEncryptionMethods
		{
			get
			{
				// None and Aes are the only encryption choices callers can present.
				var supportedEncryptionTypeList =
					new List<EncryptionType>
						{
							EncryptionType.None,
							EncryptionType.Aes
						};
				return new ReadOnlyCollection<EncryptionType>(supportedEncryptionTypeList);
			}
		}

		/// <summary>Agent supports retry job failed.</summary>
		public override bool SupportsJobRetry
		{
			get
			{
				// Always false, so failed jobs on a desktop agent are never retried.
				return false;
			}
		}
		#endregion //public methods
	}
}
