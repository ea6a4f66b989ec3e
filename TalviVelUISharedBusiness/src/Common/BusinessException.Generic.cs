using System;
using System.Resources;
using TalviVel.UI.Shared.Business.Resources;
using TalviVel.UI.Shared.I18NBridge;
using System.Security.Permissions;

namespace TalviVel.UI.Shared.Business.Common
{
  public partial class BusinessException<TReasonType>
  {
  }
}
