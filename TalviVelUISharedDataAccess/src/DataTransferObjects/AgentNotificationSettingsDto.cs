/*
 * Holds an agent's email notification settings together with their credential, and converts both
 * into a SOAP NotificationSettings. The id and the timestamps are not sent.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class AgentNotificationSettingsDto
    {
        public int id;
        public string fromAddress;
        public bool mailOnError;
        public bool mailOnFailure;
        public bool mailOnSuccess;
        public string mailServerAddress;
        public int mailServerPort;
        public string recipients;
        public CredentialDto credDto;
        public DateTime createdOn;
        public DateTime lastUpdatedOn;

        public NotificationSettings ToSoapObject()
        {
            // credDto must be set, and its CredentialConsumer must name a CredentialConsumer
            // member exactly. Otherwise Enum.Parse throws, and a null name throws
            // ArgumentNullException.
            Credentials soapcreds = new Credentials
            {
                Consumer = (TalviVel.Shared.Constants.CredentialConsumer)Enum.Parse(typeof(TalviVel.Shared.Constants.CredentialConsumer), credDto.CredentialConsumer),
                domain = credDto.Domain,
                method = credDto.CredentialMethod,
                username = credDto.UserName,
                profile = credDto.Profile
            };
            // Recipients are split on commas with empty entries dropped, so "a,,b" gives two
            // entries, "a" and "b". Entries are not trimmed, and a null list stays null. The port
            // is cast from int to uint.
            NotificationSettings soapNotificationsettings = new NotificationSettings
            {
                fromAddress = fromAddress,
                MailOnError = mailOnError,
                mailOnFailure = mailOnFailure,
                mailOnSuccess = mailOnSuccess,
                mailServerAddress = mailServerAddress,
                MailServerPort = (uint)mailServerPort,
                recipients = recipients != null ? recipients.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries) : null,
                credentials = soapcreds
            };
            return soapNotificationsettings;
        }
    }
}
