/*
 * Reports dataset summary validation failures. The length-limit reasons supply the limit as the
 * single format argument: 80 for the name and 500 for the description. NameEmpty supplies none.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Datasets
{
	public class DatasetSummaryBusinessException : BusinessException<DatasetSummaryBusinessException.ReasonType>
	{
		public enum ReasonType
		{
			NameEmpty,
			NameMaxLengthExceeded,
			DescriptionMaxLengthExceeded
		}

		public DatasetSummaryBusinessException(ReasonType reasonType, Exception innerException)
			: base(reasonType, innerException)
		{
		}

		public DatasetSummaryBusinessException(ReasonType reasonType)
			: this(reasonType, null)
		{
		}

		protected override object[] GetMessageFormatObjects()
		{
			switch (Reason)
			{
				case ReasonType.NameMaxLengthExceeded:
					return new object[] { 80 };
				case ReasonType.DescriptionMaxLengthExceeded:
					return new object[] { 500 };
				default:
					// NameEmpty, and any reason added later, returns null rather than an empty
					// array.
					return null;
			}
		}

	}
}
