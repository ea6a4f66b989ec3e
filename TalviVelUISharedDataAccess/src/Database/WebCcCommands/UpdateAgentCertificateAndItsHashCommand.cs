/*
 * Stores a new certificate and its hash for one agent. The hash is written both to the Agent
 * entity and to its related AgentPresence, and both changes are saved in one SubmitChanges.
 */
using System;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.WebCcCommands
{
    public class UpdateAgentCertificateAndItsHashCommand
    {
        private readonly IWebCcDatabase webCCDatabase;

        #region Constructor

        internal UpdateAgentCertificateAndItsHashCommand(IWebCcDatabase database)
        {
            if (database == null)   throw new ArgumentNullException("database");
            webCCDatabase = database;
        }
        #endregion

        #region Methods

        internal void Execute(Guid agentId, string agentCertBase64String, string agentCertHashBase64String)
        {
            

            // Blank or whitespace-only values are rejected as well as null ones, each with
            // ArgumentNullException.
            if (string.IsNullOrWhiteSpace(agentCertBase64String)) throw new ArgumentNullException("agentCertBase64String");
            if (string.IsNullOrWhiteSpace(agentCertHashBase64String)) throw new ArgumentNullException("agentCertHashBase64String");

            using (var dataContextAccess = webCCDatabase.GetDataContext())
            {
                // Single throws if no agent has this ID.
                var agent = dataContextAccess.GetTable<Linq.Agent>().Where(a => a.agentID == agentId).Single();

                agent.certificate = agentCertBase64String;
                agent.publicKeyHash = agentCertHashBase64String;
                // The hash is kept in two places, and this line keeps the AgentPresence copy equal
                // to the agent's own.
                agent.AgentPresence.PublicKeyHash = agentCertHashBase64String;

                dataContextAccess.DataContext.SubmitChanges();
            }
        }
        #endregion
    }
}
