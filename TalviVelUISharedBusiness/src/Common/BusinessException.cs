/*
 * Exceptions whose localized message is found by a resource key and a prefix taken from the
 * concrete class name; the generic form keys messages by its reason value.
 */
namespace TalviVel.UI.Shared.Business.Common
{
  using System;
  using System.Resources;
  using UI.Shared.Business.Resources;
  using UI.Shared.Utility;

  public abstract class BusinessException : LocalizedException
  {
    public BusinessException(ResourceManager resourceManager, string resourceKey, Exception innerException) : base(resourceManager, resourceKey, innerException)
    {
    }

    protected override string ResourcePrefix
    {
      get
      {
        string name = this.GetType().Name;
        // Concrete classes must end in this suffix, so "OrderBusinessException" yields the prefix
        // "Order".
        if (!name.EndsWith("BusinessException"))
        {
          throw new ArgumentException("Class name " + name + " does not have suffix 'BusinessException'");
        }

        return name.Replace("BusinessException", string.Empty);
      }
    }
  }

  public abstract partial class BusinessException<TReasonType> : BusinessException
  {
    public BusinessException(TReasonType reasonType, Exception innerException) : base(BusinessExceptionMessages.ResourceManager, reasonType.ToString(), innerException)
    {
      this.Reason = reasonType;
      // The reason is also stored in Data under the error code key, where it can be read without
      // knowing TReasonType.
      this.Data[GlobalConstants.ErrorCodeKey] = reasonType;
    }

    public BusinessException(TReasonType reasonType) : this(reasonType, null)
    {
    }

    public TReasonType Reason { get; }
  }
}
