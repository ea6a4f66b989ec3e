/*
 * Abstract base that mirrors a SOAP credentials object as bindable properties. Each setter runs an
 * overridable validation hook, stores the value and raises a property-changed notification, and
 * ToSoapObject writes the values back out. The SOAP object given at construction, or a new one, is
 * kept as the starting point for that output.
 */
namespace TalviVel.UI.Shared.Business.Common
{
	using System;
	using UI.Shared.Logging;
  using TalviVel.Shared;

  [Serializable]
  public abstract class Credentials : BusinessObject
  {
    protected string username;
    protected string password;
    protected bool passwordChanged;
    protected string domain;
    protected TalviVel.Shared.Constants.CredentialMethod method;
    protected TalviVel.Shared.Constants.CredentialConsumer consumer;

    private TalviVel.Shared.AgentAPI.SOAP.Credentials soapObject;

    internal Credentials()
    {
      this.soapObject = new TalviVel.Shared.AgentAPI.SOAP.Credentials();
    }

    internal Credentials(TalviVel.Shared.AgentAPI.SOAP.Credentials credentials)
    {
      if (credentials == null)
      {
        throw new ArgumentNullException("credentials");
      }
      
      this.soapObject = credentials;
      // Assigning through the properties runs any overriding Validate hooks on the incoming
      // values.
      this.Username = credentials.username;
      this.Password = credentials.password;
      // This must follow the Password assignment, because the Password setter sets passwordChanged
      // to true; a freshly loaded password therefore counts as unchanged.
      this.passwordChanged = false;
      this.Domain = credentials.domain;
      this.method = credentials.Method;
      this.consumer = credentials.Consumer;
    }

    internal virtual TalviVel.Shared.AgentAPI.SOAP.Credentials ToSoapObject()
    {
      // Starts from Cloner.Clone of the kept SOAP object, then overwrites username, password,
      // passwordChanged, domain, Method and Consumer with the current values.
      TalviVel.Shared.AgentAPI.SOAP.Credentials returnValue = Cloner.Clone(this.soapObject);
      returnValue.username = this.username;
      returnValue.password = this.password;
      returnValue.passwordChanged = this.passwordChanged;
      returnValue.domain = this.domain;
      returnValue.Method = this.method;
      returnValue.Consumer = this.consumer;

      return returnValue;
    }

    /// <summary>
    /// Does nothing here; because the setter calls it before storing, an override that throws
    /// leaves the old username in place.
    /// </summary>
    protected virtual void ValidateUserNameValue(string username)
    {
    }

    public string Username
    {
      get
      {
        return this.username;
      }

      set
      {
        this.ValidateUserNameValue(value);
        this.username = value;
        this.NotifyPropertyChanged("Username");
      }
    }

    protected virtual void ValidatePasswordValue(string password)
    {
    }

    public virtual string Password
    {
      get
      {
        return this.password;
      }

      set
      {
        this.ValidatePasswordValue(value);
        this.password = value;
        this.passwordChanged = true;
        this.NotifyPropertyChanged("Password");
      }
    }

    protected virtual void ValidateDomainValue(string domain)
    {
    }

    public virtual string Domain
    {
      get
      {
        return this.domain;
      }

      set
      {
        this.ValidateDomainValue(value);
        this.domain = value;
        this.NotifyPropertyChanged("Domain");
      }
    }

    public TalviVel.Shared.Constants.CredentialConsumer Consumer => this.consumer;
  }
}
