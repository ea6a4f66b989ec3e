/*
 * Builds DatabaseAssistedAgentAccess objects for an agent id. It finds the agent's URL through the
 * locator it inherits. With a URL, it takes a fresh service from BamsServiceFactory pointed at
 * that address; without one, it uses an UnavailableBamsService. It passes both database handles
 * and the optional repository accesses through. FailOverToAgent is copied onto each access object
 * when it is created, so changing the property later affects only objects made after the change.
 */
using TalviVel.UI.Shared.DataAccess.Agent;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;
using System;

namespace TalviVel.UI.Shared.DataAccess.Factories
{
    public class DatabaseAssistedAgentAccessFactory : RemoteAgentAccessFactory
    {
        protected readonly IDatabaseFactory DatabaseFactory;
        protected readonly IWebCcDatabase WebCcDatabase;
        private readonly IDefaultRetentionRepositoryAccess defaultRetentionRepositoryAccess;
        private readonly IUserRepositoryAccess userRepositoryAccess;
        /// <summary>
        /// Optional in the constructor, but GetAgentAccess calls it whenever the locator returns a
        /// URL. It must be supplied if any agent can be found.
        /// </summary>
        protected readonly Func<IBamsService> BamsServiceFactory;

        /// <summary>
        /// Allow for override to prevent failing over to agent even when one exists.
        /// </summary>
        public bool FailOverToAgent { get; set; }

        public DatabaseAssistedAgentAccessFactory(IAgentLocator agentLocator, IDatabaseFactory databaseFactory, IWebCcDatabase webCcDatabase, IDefaultRetentionRepositoryAccess defaultRetentionRepositoryAccess = null, IUserRepositoryAccess userRepositoryAccess = null, Func<IBamsService> bamsServiceFactory = null)
            : base(agentLocator)
        {
            DatabaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
            WebCcDatabase = webCcDatabase ?? throw new ArgumentNullException("webCcDatabase");
            this.defaultRetentionRepositoryAccess = defaultRetentionRepositoryAccess;
            this.userRepositoryAccess = userRepositoryAccess;
            BamsServiceFactory = bamsServiceFactory;
            // Failover to the agent is on by default. Callers switch it off through the property
            // before requesting access objects.
            this.FailOverToAgent = true;
        }

        public override IAgentAccess GetAgentAccess(Guid agentId)
        {
            string url = agentLocator.LookupUrl(agentId);
            IBamsService bamsService;

            // A null URL does not stop the call. An access object is still returned, backed by the
            // unavailable service, for an agent whose address is unknown.
            if (url != null)
            {
                bamsService = BamsServiceFactory();
                bamsService.SetUrl(url);
            }
            else
            {
                bamsService = new UnavailableBamsService();
            }

            return new DatabaseAssistedAgentAccess(bamsService, agentId, DatabaseFactory, WebCcDatabase, defaultRetentionRepositoryAccess, userRepositoryAccess)
            {
                FailOverToAgent = FailOverToAgent
            };
        }
    }
}
