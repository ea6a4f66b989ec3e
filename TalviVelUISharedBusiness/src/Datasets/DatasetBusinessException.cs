/*
 * Carries a reason code and an optional message for failed dataset saves and removals. The message
 * is the only format argument passed to the base exception, so it is null when a constructor
 * without a message was used.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Datasets
{
	public class DatasetBusinessException : BusinessException<DatasetBusinessException.ReasonType>
	{
		private string message;

		public DatasetBusinessException(ReasonType reasonType, string message, Exception innerException)
			: base(reasonType, innerException)
		{
			this.message = message;
		}

		public DatasetBusinessException(ReasonType reasonType, Exception innerException)
            : this(reasonType, null, innerException)
        {
        }

		public DatasetBusinessException(ReasonType reasonType, string message)
			: this(reasonType, message, null)
		{
		}

		public DatasetBusinessException(ReasonType reasonType)
			: this(reasonType, null, null)
		{
		}

		/// <summary>
		/// Returns a one-element array even when message is null, so the base always receives
		/// exactly one argument.
		/// </summary>
		protected override object[] GetMessageFormatObjects()
		{
			return new object[] { message };
		}

		public enum ReasonType
		{
			UnableToRemoveDataset,
			UnableToSaveDataset
		}
	}
}
