/*
 * Signals that a backup selection cannot be built. It carries a ReasonType naming the rule that
 * was broken and an optional message. Every constructor passes the reason and inner exception on
 * to the base BusinessException. Only the constructors that take a message store it, and
 * GetMessageFormatObjects hands that message to the base as its single format argument.
 */
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	public class BackupSelectionItemBusinessException
		: BusinessException<BackupSelectionItemBusinessException.ReasonType>
	{
		/// <summary>
		/// Stays null when the exception is built from the reason alone or from the reason and
		/// inner exception.
		/// </summary>
		private readonly string message;

		public BackupSelectionItemBusinessException(ReasonType reasonType, string message, System.Exception innerException)
			: base(reasonType, innerException)
		{
			this.message = message;
		}

		public BackupSelectionItemBusinessException(ReasonType reasonType, System.Exception innerException)
			: base(reasonType, innerException)
		{
		}

		public BackupSelectionItemBusinessException(ReasonType reasonType, string message)
			: this(reasonType, message, null)
		{
		}

		public BackupSelectionItemBusinessException(ReasonType reasonType)
			: this(reasonType, null, null)
		{
		}

		protected override object[] GetMessageFormatObjects()
		{
			// The array always has one element, even when message is null.
			return new object[] { message };
		}

		public enum ReasonType
		{
			OnlyOneWildCardIsAllowedInFolderFilter,
			
			CannotExcludeSystemState,
			
			CannotExcludeBMR,

			CannotExcludeSqlVolumes,

			AgentDoesNotSupportSQLWildcards,

			AgentDoesNotSupportSQLApplicationAwareness,

			CannotExcludeBackupEntireMachine
		}
	}
}
