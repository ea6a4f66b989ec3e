/*
 * Holds a SOAP agent-management client together with its URL. The class can be serialized, but the
 * client field is skipped, so Reference builds a new buagent_management from the saved URL when
 * the field comes back null.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using System.Web.Services.Protocols;

namespace TalviVel.UI.Shared.DataAccess
{
    [Serializable]
    public class BamsService : IBamsService
    {
        [NonSerialized]
        private Ibuagent_management agentSoapAPI;

        private string url;

        public BamsService(Ibuagent_management agentSoapAPI)
        {
            if (agentSoapAPI == null)
            {
                throw new ArgumentException( "cannot be null or empty.", "agentSoapAPI");
            }

            this.agentSoapAPI = agentSoapAPI;
        }

        public void SetUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                throw new ArgumentException("cannot be null or empty.", "url");
            }

            // SetUrl is one-shot: any second call throws, even with the same URL, because the
            // saved url is what Reference uses to rebuild the client.
            if (!string.IsNullOrWhiteSpace(this.url))
            {
                throw new InvalidOperationException("Can't set URL more than once.");
            }

            this.url = url;

            agentSoapAPI.Url = url;
        }

        // This property dual serves as a lazy initializer and as a reconstituter if null
        public Ibuagent_management Reference
        {
            get
            {
                // After deserialization the client field is null, so a fresh client is made with
                // the saved url; if SetUrl was never called that url is null.
                if (agentSoapAPI == null)
                {
                    agentSoapAPI = new buagent_management
                    {
                        Url = url
                    };
                }

                return agentSoapAPI;
            }
        }
    }
}
