using System;
using System.Resources;
using TalviVel.UI.Shared.Business.Resources;
using TalviVel.UI.Shared.ResourceMessages;
using TalviVel.UI.Shared.I18NBridge;
using System.Security.Permissions;

namespace TalviVel.UI.Shared.Business.Common
{
  public class BusinessException<T> : SystemExceptionBase<T>
  {
    public BusinessException(T reasonType) : this(reasonType, null) {}
    public BusinessException(T reasonType, Exception innerException) : base(reasonType, innerException) {}
  }
}
