/*
 * Holds an agent's e-mail notification settings for editing, validation, testing and saving, with
 * a business exception type that reports each failure by reason. NotificationOptions copies SOAP
 * notification settings into fields and calls NotifyPropertyChanged when setters change a value.
 * It validates addresses and event flags and rebuilds a SOAP object from a clone of the one
 * received. TakeSnapshot, RevertToSnapshot and ClearSnapshot let an edit session be undone through
 * a private copy constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared;

using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    /// <summary>
    /// Failure reasons for notification settings; an optional message, such as an agent's localized
    /// error from a failed test e-mail, is carried as the only message format argument.
    /// </summary>
    public class NotificationOptionsBusinessException : BusinessException<NotificationOptionsBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            FromEmailAddressEmpty,
            RecipientsEmailAddressListEmpty,
            MailServerHostAddressEmpty,
            InvalidMailServerPort,
            TestEmailFailed,
            FromEmailAddressInvalid,
            RecipientsEmailAddressInvalid,
            NoEventSelected
        }

        private string message;

        public NotificationOptionsBusinessException(ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException)
        {
            this.message = message;
        }

        public NotificationOptionsBusinessException(ReasonType reasonType, Exception innerException)
            : this(reasonType, null, innerException)
        { }

        public NotificationOptionsBusinessException(ReasonType reasonType, string message)
            : this(reasonType, message, null)
        { }

        public NotificationOptionsBusinessException(ReasonType reasonType)
            : this(reasonType, null, null)
        { }

        /// <summary>
        /// Returns a one-element array holding the message, which is null when a constructor
        /// without a message was used.
        /// </summary>
        protected override object[] GetMessageFormatObjects()
        {
            return new object[]
            {
                (this.message != null)
                ? this.message
                : null
            };
        }
    }

    [Serializable]
    public class NotificationOptions : BusinessObject, UI.Shared.Business.Common.ISnapshotable
    {
        /// <summary>
        /// The copy taken by TakeSnapshot and restored by RevertToSnapshot; both RevertToSnapshot
        /// and ClearSnapshot set it back to null.
        /// </summary>
        internal NotificationOptions snapshot;
        /// <summary>
        /// The received SOAP settings, cloned by ToSoapObject so fields not mapped here are sent
        /// back unchanged.
        /// </summary>
        private NotificationSettings soapObject;
        private IAgentInternal agent;
        private bool mailOnSuccess;
        private bool mailOnFailure;
        private bool mailOnError;
        private EmailAddress fromEmailAddress;
        private List<EmailAddress> recipientsEmailAddressList;
        private HostAddress mailServerHostAddress;
        /// <summary>
        /// Nullable so settings without a port can be held; the setter accepts only 1 to 65535 or
        /// null.
        /// </summary>
        private uint? mailServerPort;
        private MailServerCredentials mailServerCredentials;

        public const int MINIMUM_MAIL_SERVER_PORT = 1;
        public const int MAXIMUM_MAIL_SERVER_PORT = 65535;
        public const int DEFAULT_PORT = 25;

        /// <summary>
        /// Leaves agent and soapObject null, yet CanSendTestEmail, SupportsEnhancedSmtp,
        /// SendTestEmail and ToSoapObject read them.
        /// </summary>
        public NotificationOptions()
        {
        }

        internal NotificationOptions(NotificationSettings notificationSettings, IAgentInternal agent)
        {
            if (notificationSettings == null)
            {
                throw new ArgumentNullException("notificationSettings");
            }
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            this.soapObject = notificationSettings;
            this.agent = agent;

            this.mailOnSuccess = notificationSettings.mailOnSuccess;
            this.mailOnFailure = notificationSettings.mailOnFailure;
            this.mailOnError = notificationSettings.MailOnError;

            // A null or empty from address leaves fromEmailAddress null, which Validate reports as
            // FromEmailAddressEmpty once any event is selected.
            if (!string.IsNullOrEmpty(notificationSettings.fromAddress))
            {
                this.fromEmailAddress = new EmailAddress(notificationSettings.fromAddress);
            }

            // Null recipients give an empty list, and null or empty entries are skipped; for
            // example, three entries of which one is empty and one is null yield a single address.
            this.recipientsEmailAddressList = new List<EmailAddress>();
            if (notificationSettings.recipients != null)
            {
                foreach (string emailAddress in notificationSettings.recipients)
                {
                    if (!string.IsNullOrEmpty(emailAddress))
                    {
                        EmailAddress address = new EmailAddress(emailAddress);
                        recipientsEmailAddressList.Add(address);

                    }
                }
            }

            if (!string.IsNullOrEmpty(notificationSettings.mailServerAddress))
            {
                this.mailServerHostAddress = new HostAddress(notificationSettings.mailServerAddress);
            }

            this.mailServerPort = notificationSettings.MailServerPort;
            this.mailServerCredentials = new MailServerCredentials(notificationSettings.credentials);
        }

        /// <summary>
        /// Copy used for snapshots: the SOAP object is cloned and the recipients are copied into a
        /// new list, so adding or removing recipients later leaves the snapshot unchanged, while
        /// the address objects themselves are shared.
        /// </summary>
        NotificationOptions(NotificationOptions other)
        {
            this.soapObject = Cloner.Clone(other.soapObject);
            this.mailOnError = other.mailOnError;
            this.mailOnFailure = other.mailOnFailure;
            this.mailOnSuccess = other.mailOnSuccess;
            this.fromEmailAddress = other.fromEmailAddress;
            this.recipientsEmailAddressList = new List<EmailAddress>(other.recipientsEmailAddressList);
            this.mailServerHostAddress = other.mailServerHostAddress;
            this.mailServerPort = other.mailServerPort;
            this.mailServerCredentials = new MailServerCredentials(other.mailServerCredentials);
        }

        /// <summary>
        /// This setter and the ones after it, except MailServerCredentials, call
        /// NotifyPropertyChanged with the property name only when the value differs, so assigning
        /// the current value is silent.
        /// </summary>
        public bool MailOnSuccess
        {
            get
            {
                return this.mailOnSuccess;
            }
            set
            {
                if (this.mailOnSuccess != value)
                {
                    this.mailOnSuccess = value;
                    NotifyPropertyChanged("MailOnSuccess");
                }
            }
        }

        public bool MailOnFailure
        {
            get
            {
                return this.mailOnFailure;
            }
            set
            {
                if (this.mailOnFailure != value)
                {
                    this.mailOnFailure = value;
                    NotifyPropertyChanged("MailOnFailure");
                }
            }
        }

        public EmailAddress FromAddress
        {
            get
            {
                return this.fromEmailAddress;
            }
            set
            {
                if (this.fromEmailAddress != value)
                {
                    this.fromEmailAddress = value;
                    NotifyPropertyChanged("FromAddress");
                }
            }
        }

        /// <summary>
        /// The getter returns the live list, so adding to it raises no notification; only replacing
        /// the whole list does.
        /// </summary>
        public virtual List<EmailAddress> RecipientAddresses
        {
            get
            {
                return this.recipientsEmailAddressList;
            }
            set
            {
                if (this.recipientsEmailAddressList != value)
                {
                    this.recipientsEmailAddressList = value;
                    NotifyPropertyChanged("RecipientAddresses");
                }
            }
        }


        public HostAddress MailServer
        {
            get
            {
                return this.mailServerHostAddress;
            }
            set
            {
                if (this.mailServerHostAddress != value)
                {
                    this.mailServerHostAddress = value;
                    NotifyPropertyChanged("MailServer");
                }
            }
        }

        public bool MailOnError
        {
            get
            {
                return this.mailOnError;
            }
            set
            {
                if (this.mailOnError != value)
                {
                    this.mailOnError = value;
                    NotifyPropertyChanged("MailOnError");
                }
            }
        }

        public uint? MailServerPort
        {
            get
            {
                return this.mailServerPort;
            }
            // The comparisons are lifted: a null value makes both range tests false, so null is
            // stored like any port, while 0 or 65536 throws InvalidMailServerPort and the stored
            // port stays as it was.
            set
            {
                if (value < MINIMUM_MAIL_SERVER_PORT || value > MAXIMUM_MAIL_SERVER_PORT)
                {
                    throw new NotificationOptionsBusinessException(NotificationOptionsBusinessException.ReasonType.InvalidMailServerPort);
                }
                else if (this.mailServerPort != value)
                {
                    this.mailServerPort = value;
                    NotifyPropertyChanged("MailServerPort");
                }
            }
        }

        public MailServerCredentials MailServerCredentials
        {
            get
            {
                return this.mailServerCredentials;
            }
            // Unlike the other setters, this one raises no property-change notification and
            // accepts any value, including null.
            set
            {
                this.mailServerCredentials = value;
            }
        }

        public virtual bool CanSendTestEmail
        {
            get
            {
                return agent.AgentFeatures.SupportsEmailConfigurationTest;
            }
        }

        public virtual bool SupportsEnhancedSmtp
        {
            get
            {
                return agent.AgentFeatures.SupportsEnhancedSmtp;
            }
        }

        /// <summary>
        /// Validates with at least one event required, then asks the agent to send a test message
        /// through these settings.
        /// </summary>
        public void SendTestEmail()
        {
            ValidateForTesting();
            // A BamsException becomes TestEmailFailed carrying its localized text as the message,
            // a WebException propagates unchanged, and any other exception becomes TestEmailFailed
            // without a message; the WebException clause must stay before the general one, or it
            // would be wrapped.
            try
            {
                this.agent.TestEmailConfiguration(this);
            }
            catch (BamsException ex)
            {
                throw new NotificationOptionsBusinessException(NotificationOptionsBusinessException.ReasonType.TestEmailFailed, ex.ToLocalizedString(), ex);
            }
            catch ( System.Net.WebException )
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new NotificationOptionsBusinessException(NotificationOptionsBusinessException.ReasonType.TestEmailFailed, ex);
            }
        }
        /// <summary>
        /// Example: with MailOnError, MailOnFailure and MailOnSuccess all false this throws
        /// NoEventSelected, whereas Validate alone would skip the address checks and pass.
        /// </summary>
        protected void ValidateForTesting()
        {
            if (this.mailOnError == false && this.mailOnFailure == false && this.mailOnSuccess == false)
            {
                throw new NotificationOptionsBusinessException(NotificationOptionsBusinessException.ReasonType.NoEventSelected);
            }

            Validate();
        }

        /// <summary>
        /// Address checks run only when at least one event flag is set, in a fixed order that
        /// reports the first problem found: from address missing, from address invalid, mail server
        /// missing, no recipients, then any recipient invalid. Credentials are validated whenever
        /// present, even with every event off. The port is not checked here because its setter
        /// enforces the range.
        /// </summary>
        public void Validate()
        {
            if (this.mailOnError || this.mailOnFailure || this.mailOnSuccess)
            {
                if (this.fromEmailAddress == null)
                {
                    throw new NotificationOptionsBusinessException(NotificationOptionsBusinessException.ReasonType.FromEmailAddressEmpty);
                }
                if (!this.fromEmailAddress.IsValid)
                {
                    throw new NotificationOptionsBusinessException(NotificationOptionsBusinessException.ReasonType.FromEmailAddressInvalid);
                }
                if (this.mailServerHostAddress == null)
                {
                    throw new NotificationOptionsBusinessException(NotificationOptionsBusinessException.ReasonType.MailServerHostAddressEmpty);
                }
                if (this.recipientsEmailAddressList.Count == 0)
                {
                    throw new NotificationOptionsBusinessException(NotificationOptionsBusinessException.ReasonType.RecipientsEmailAddressListEmpty);
                }
                if (this.recipientsEmailAddressList.Any(address => !address.IsValid))
                {
                    throw new NotificationOptionsBusinessException(NotificationOptionsBusinessException.ReasonType.RecipientsEmailAddressInvalid);
                }
            }
            if (this.mailServerCredentials != null)
            {
                this.mailServerCredentials.Validate();
            }
        }
        
        /// <summary>
        /// Validates first, so invalid settings throw before any SOAP object is built.
        /// </summary>
        internal NotificationSettings ToSoapObject()
        {
            Validate();

            NotificationSettings clonedNotification = Cloner.Clone(this.soapObject);

            clonedNotification.credentials = this.mailServerCredentials.ToSoapObject();
            // A missing from address or mail server is written as null instead of keeping the
            // received value.
            if (this.fromEmailAddress != null)
            {
                clonedNotification.fromAddress = this.fromEmailAddress.ToString();
            }
            else
            {
                clonedNotification.fromAddress = null;
            }
            
            clonedNotification.mailOnFailure = this.mailOnFailure;
            clonedNotification.mailOnSuccess = this.mailOnSuccess;
            clonedNotification.MailOnError = this.mailOnError;
            if (this.mailServerHostAddress != null)
            {
                clonedNotification.mailServerAddress = this.mailServerHostAddress.ToString();
            }
            else
            {
                clonedNotification.mailServerAddress = null;
            }
            clonedNotification.MailServerPort = this.mailServerPort;
            // Recipients are written as their string forms in list order, and an empty list yields
            // an empty array.
            clonedNotification.recipients = this.recipientsEmailAddressList.Select(
                receipientEmailAddress => receipientEmailAddress.ToString()).ToArray();

            return clonedNotification;
        }

        /// <summary>
        /// Records the current state for RevertToSnapshot; a second call replaces the earlier
        /// snapshot.
        /// </summary>
        public void TakeSnapshot()
        {
            this.snapshot = new NotificationOptions(this);
        }

        public void ClearSnapshot()
        {
            this.snapshot = null;
        }

        /// <summary>
        /// Does nothing without a snapshot. Otherwise it restores every field, adopting the
        /// snapshot's own recipient list and credentials objects, then drops the snapshot so a
        /// second call has no effect. It raises no property-change notifications and keeps the
        /// current agent.
        /// </summary>
        public void RevertToSnapshot()
        {
            if (this.snapshot != null)
            {
                this.soapObject = Cloner.Clone(this.snapshot.soapObject);
                this.mailOnError = this.snapshot.mailOnError;
                this.mailOnFailure = this.snapshot.mailOnFailure;
                this.mailOnSuccess = this.snapshot.mailOnSuccess;
                this.fromEmailAddress = this.snapshot.fromEmailAddress;
                this.recipientsEmailAddressList = this.snapshot.recipientsEmailAddressList;
                this.mailServerHostAddress = this.snapshot.mailServerHostAddress;
                this.mailServerPort = this.snapshot.mailServerPort;
                this.mailServerCredentials = this.snapshot.mailServerCredentials;
                this.snapshot = null;
            }
        }
    }
}
