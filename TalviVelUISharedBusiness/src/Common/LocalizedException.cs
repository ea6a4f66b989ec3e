namespace TalviVel.UI.Shared.Business.Common
{
  using System;
  using System.Resources;

  /// <summary>
  /// An exception whose message is the resource "prefix + key + Message", formatted with the
  /// objects a subclass supplies.
  /// </summary>
  public abstract class LocalizedException : Exception
  {
    private readonly ResourceManager resourceManager;

    private readonly string resourceKey;

    protected LocalizedException(ResourceManager resourceManager, string resourceKey, Exception innerException) : base(resourceKey, innerException)
    {
      this.resourceManager = resourceManager;
      this.resourceKey = resourceKey;
    }

    protected virtual string ResourcePrefix
    {
      get { return string.Empty; }
    }

    public override string Message
    {
      get
      {
        string format = this.resourceManager.GetString(this.ResourcePrefix + this.resourceKey + "Message");
        return format == null ? base.Message : string.Format(format, this.GetMessageFormatObjects() ?? new object[0]);
      }
    }

    protected virtual object[] GetMessageFormatObjects()
    {
      return new object[0];
    }
  }
}
