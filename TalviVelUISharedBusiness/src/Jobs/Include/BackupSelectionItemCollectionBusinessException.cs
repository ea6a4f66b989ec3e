/*
 * Business exception that carries a selector ReasonType; the one-argument constructor passes a
 * null inner exception. BackupSelectionItemCollection.Validate raises it with MissingSelector.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
  public class BackupSelectionItemCollectionBusinessException : BusinessException<BackupSelectionItemCollectionBusinessException.ReasonType>
  {
    public enum ReasonType
    {
      InvalidSelector,
      MissingSelector
    }

    public BackupSelectionItemCollectionBusinessException(ReasonType reasonType, Exception innerException)
      : base(reasonType, innerException)
    {}

    public BackupSelectionItemCollectionBusinessException(ReasonType reasonType)
      : this(reasonType, null)
    {}
  }
}
