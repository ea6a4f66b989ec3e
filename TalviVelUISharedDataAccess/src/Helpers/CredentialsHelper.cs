using TalviVel.UI.Shared.DataAccess.Linq;
using System;
using System.Linq;
using Consumer = TalviVel.Shared.Constants.CredentialConsumer;
using Method = TalviVel.Shared.Constants.CredentialMethod;

namespace TalviVel.UI.Shared.DataAccess.Helpers
{
    public static class CredentialsHelper
    {
        /// <summary>
        /// Helper function to incapsulate quiet complex string transformation.
        /// </summary>
        public static string ExtractUsername(string usernameAndDomain)
        {
            string username = string.Empty;

            // A null argument throws NullReferenceException here. With no backslash the whole
            // input is the user name. "corp\jane" gives "jane", and "corp\" gives an empty string.
            int backlashPosition = usernameAndDomain.IndexOf(@"\");

            if (backlashPosition == -1)
            {   // user name does not contain domain
                username = usernameAndDomain;
            }
            else
            {   // extract user name
                username = usernameAndDomain.Substring(backlashPosition + 1);
            }

            return username;
        }

        /// <summary>
        /// Helper function to incapsulate string transformation from 'domain\username' to 'domain'.
        /// </summary>
        public static string ExtractDomain(string usernameAndDomain)
        {
            var domain = string.Empty;

            // Input without a backslash has no domain, so "jane" gives an empty string and
            // "corp\jane" gives "corp".
            int position = usernameAndDomain.IndexOf(@"\");

            if (position > -1)
            {
                // extract domain name
                domain = usernameAndDomain.Substring(0, position);
            }

            return domain;
        }


        /// <summary>
        /// Helper function to convert domain & UserName into "domain\username" format.
        /// </summary>
        /// <param name="userName">User name.</param>
        /// <param name="domain">Domain.</param>
        /// <returns>domain\username</returns>
        public static string ConcatenateUserNameAndDomain(string userName, string domain)
        {
            // If either part is missing, the two are joined with no separator. ("jane", "") gives
            // "jane", ("", "corp") gives "corp", and a null part counts as empty.
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(domain))
            {   // domain or username are missing
                return userName + domain;
            }

            return domain + @"\" + userName;
        }

        /// <summary>
        /// Create new credential by username and domain.
        /// </summary>
        /// <param name="domainAndUser">'domain\user name'</param>
        /// <param name="dataContextAccess">The data context to write the new credential to the database with.</param>
        /// <returns>Credentials ID of created credential.</returns>
        public static int CreateNewCredential(string domainAndUser, IDataContextAccess dataContextAccess)
        {
            Credential newCredential = new Credential();

            // Every credential made here is recorded with the WebCC consumer and the User method.
            newCredential.CredentialConsumer = Consumer.WebCC.ToString();
            newCredential.CredentialMethod = Method.User.ToString();
            newCredential.Domain = ExtractDomain(domainAndUser);
            newCredential.UserName = ExtractUsername(domainAndUser);
            // Each timestamp reads the clock separately, so the two values may differ by a few
            // ticks.
            newCredential.LastCacheUpdate = DateTime.UtcNow;
            newCredential.CreatedOn = DateTime.UtcNow;

            dataContextAccess.GetTableForModification<Credential>().InsertOnSubmit(newCredential);
            // SubmitChanges on the shared data context also commits any other pending changes that
            // context is tracking.
            dataContextAccess.DataContext.SubmitChanges();

            return newCredential.CredentialsId;
        }
    }
}
