using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	/// <summary>
	/// Restore options that break a rule of the restore.
	/// </summary>
	public class RestoreOptionsBusinessException : BusinessException<RestoreOptionsBusinessException.ReasonType>
	{
		public enum ReasonType
		{
			SafesetNotSelected,
			SafesetNotOnline,
			NoPasswordWhenEncryptionIsEnabled,
			EncryptionIsNotEnabled,
			SourceNotSet,
			NothingIncluded,
			OnlyExcludes,
			CannotRestoreSystemFilesWithoutSystemState,
			CannotRestoreSystemStateTogetherWithRsmTerminalServicesOrEventLogs,
			CannotRestoreSystemStateToAlternateLocation,
			SystemStateCanBeRestoredWithOverwriteCollisionActionOnly,
			RestoreActiveDirectorySysVolToAlternateLocationAllowedOnlyForAuthoritativeRestoreType,
			ExchangeAlternateDatabaseMissing,
			ExchangeTemporaryLogFileLocationMissing
		}

		public RestoreOptionsBusinessException(ReasonType reasonType, Exception innerException)
			: base(reasonType, innerException)
		{
		}

		public RestoreOptionsBusinessException(ReasonType reasonType)
			: base(reasonType)
		{
		}
	}
}
