/*
 * Reason codes for include-folder rule breaks: Validate raises NoFoldersSelected for an empty
 * list, and Add raises FolderAddedTwice for a repeated Value.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Datasets
{
	public class IncludeFolderCollectionBusinessException : BusinessException<IncludeFolderCollectionBusinessException.ReasonType>
	{
		public enum ReasonType
		{
			NoFoldersSelected,
			FolderAddedTwice
		}

		public IncludeFolderCollectionBusinessException(ReasonType reasonType, Exception innerException)
			: base(reasonType, innerException)
		{
		}

		public IncludeFolderCollectionBusinessException(ReasonType reasonType)
			: this(reasonType, null)
		{
		}
	}
}
