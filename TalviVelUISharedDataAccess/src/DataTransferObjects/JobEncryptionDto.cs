/*
 * Holds a job's encryption method name and password hint and converts them to the SOAP
 * JobEncryption. The method is parsed with NONE as the fallback.
 */
using System;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.Shared.Constants;

    public class JobEncryptionDto
    {
        public string PasswordHint { get; set; }

        public string EncryptionMethod { get; set; }

        public DateTime LastUpdatedOn { get; set; }

        public JobEncryption ToJobEncryptionSoapObject()
        {
            var jobEncryption = new JobEncryption { Method = EnumParser.Parse(this.EncryptionMethod, EncryptionType.NONE) };
            // The string method is taken from the parsed enum, so it matches Method. LastUpdatedOn
            // is not sent.
            jobEncryption.method = jobEncryption.Method.ToString();
            jobEncryption.PasswordHint = this.PasswordHint;
            return jobEncryption;
        }
    }
}
