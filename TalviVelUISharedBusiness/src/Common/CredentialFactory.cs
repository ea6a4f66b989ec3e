/*
 * Turns SOAP credentials into the Credentials subclass that matches the data source type chosen at
 * construction, or returns null.
 */
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Common
{
  public class CredentialFactory
  {
    private DataSourceType dataType = (DataSourceType)(-1);

    public CredentialFactory(DataSourceType dataType)
    {
      this.dataType = dataType;
    }

    public Credentials GetCredentials(TalviVel.Shared.AgentAPI.SOAP.Credentials credentials)
    {
      Credentials returnValue = null;
      // Null credentials, a null or empty username, or a data type other than VMwareVM, SqlServer
      // and SqlGrtMount all yield null.
      if ((credentials != null) && !string.IsNullOrEmpty(credentials.username))
      {
        switch (this.dataType)
        {
          case DataSourceType.VMwareVM:
            returnValue = new VMwareVCenterCredentials(credentials);
            break;
          case DataSourceType.SqlServer:
          case DataSourceType.SqlGrtMount:
            returnValue = new SQLCredentials(credentials);
            break;
        }
      }

      return returnValue;
    }
  }
}
