/*
 * Carries a reason code and optional message for process failures. The message is the single
 * format argument handed to the base exception.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Processes
{
	public class ProcessBusinessException : BusinessException<ProcessBusinessException.ReasonType>
	{
		public enum ReasonType
		{
			ProcessNoLongerExists,
			ProcessGeneralFailure,
			CannotGetOperatorAction,
			CannotSetOperatorAction,
			UnknownOperatorAction
		}

		private string message;

		public ProcessBusinessException(ReasonType reasonType, string message, Exception innerException)
			: base(reasonType, innerException)
		{
			this.message = message;
		}

		/// <summary>
		/// Calls the base directly rather than chaining, so message stays null and the format array
		/// holds one null.
		/// </summary>
		public ProcessBusinessException(ReasonType reasonType, Exception innerException)
			: base(reasonType, innerException)
		{
		}

		public ProcessBusinessException(ReasonType reasonType, string message)
			: this(reasonType, message, null)
		{
		}

		public ProcessBusinessException(ReasonType reasonType)
			: this(reasonType, null, null)
		{
		}

		protected override object[] GetMessageFormatObjects()
		{
			return new object[] { message };
		}
	}
}
