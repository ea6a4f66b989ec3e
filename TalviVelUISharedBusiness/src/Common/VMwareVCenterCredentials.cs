/*
 * Adds vCenter length limits on top of the domain-user credential checks and ties these
 * credentials to the VMWARE consumer. Each validation override runs the base check first and then
 * the length check, so base errors are reported before length errors.
 */
using System;
using TalviVel.Shared.Constants;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Common
{
    /// <summary>
    /// Encapsulates the information required to connect to vCenter
    /// </summary>
    [Serializable]
    public class VMwareVCenterCredentials : DomainUserCredentials
    {
        #region Constants of VMWare Credential properties
        public const int MAXIMUM_USERNAME_LENGTH = 40;

        public const int MAXIMUM_PASSWORD_LENGTH = 31;

        public const int MAXIMUM_DOMAIN_LENGTH = 64;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the VMwareVCenterCredentials class which encapsulates
        /// the information required to connect to vCenter.
        /// </summary>
        /// <param name="username">Username to connect vCenter</param>		
        /// <param name="password">Username's password to connect</param>		
        /// <param name="domain">Username's domain to connect</param>		
        public VMwareVCenterCredentials( string username, string password, string domain )
            : base( username, password, domain )
        {
            // Set after the base constructor has run, so any validation in the base runs before
            // the consumer is VMWARE.
            consumer = CredentialConsumer.VMWARE;
        }

        internal VMwareVCenterCredentials( TalviVel.Shared.AgentAPI.SOAP.Credentials credentials )
            : base( credentials )
        {
            // Credentials from the agent are rejected unless they already name the VMWARE
            // consumer, so one consumer value is kept whichever constructor is used.
            if (credentials.Consumer !=  CredentialConsumer.VMWARE)
            {
                throw new ArgumentException("Consumer", "credentials");
            }
        }
        #endregion

        #region Validation methods
        override protected void ValidateUserNameValue(string username)
        {
            base.ValidateUserNameValue(username);

            ValidatePropertyMaxLength(username, MAXIMUM_USERNAME_LENGTH, "Username");
        }

        override protected void ValidatePasswordValue(string password)
        {
            base.ValidatePasswordValue(password);
            
            ValidatePropertyMaxLength(password, MAXIMUM_PASSWORD_LENGTH, "Password");
        }

        override protected void ValidateDomainValue(string domain)
        {
            base.ValidateDomainValue(domain);

            ValidatePropertyMaxLength(domain, MAXIMUM_DOMAIN_LENGTH, "Domain");
        }

        /// <summary>
        /// Null passes this check; only non-null values are measured. For example, a 41-character
        /// username against the limit of 40 throws ArgumentOutOfRangeException with "Username" as
        /// the parameter name, and a message formatted with the name and the limit.
        /// </summary>
        private void ValidatePropertyMaxLength(string stringValue, int maxValue, string propertyName)
        {
            if (stringValue != null && stringValue.Length > maxValue)
            {
                throw new ArgumentOutOfRangeException(propertyName, 
                    string.Format(Messages.MaximumLengthExceeded, propertyName, maxValue.ToString()));
            }
        }
        #endregion
    }
}
