/*
 * Records an environment reported by an agent, together with its credentials, through a LINQ data
 * context. Execute loads the agent and looks up the environment by id among that agent's
 * environments. InsertOrUpdateEnvironment then resolves a credentials id through
 * InsertOrUpdateCredentials and afterwards either updates the environment it found or inserts a
 * new one, submitting changes at the end. ValidateEnvironmentIdAndAddress is a separate read-only
 * check that throws DataAccessException when the id or address does not agree with the agent's
 * registered environments. Every timestamp written comes from one value captured when the instance
 * is created.
 */
namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System;
    using System.Linq;

    using TalviVel.UI.Shared.DataAccess.Helpers;
    using TalviVel.UI.Shared.DataAccess.Linq;

    using Environment = TalviVel.UI.Shared.DataAccess.Linq.Environment;

    /// <summary>
    /// This DB Command class is used to save a environment to the DB.
    /// </summary>
    public class SaveEnvironmentCommand : ISaveEnvironmentCommand
    {
        #region Fields

        private readonly IDatabaseFactory databaseFactory;

        /// <summary>
        /// Captured once at construction, so all CreatedOn and LastCacheUpdate values written by
        /// one instance are identical, however many Execute calls it serves.
        /// </summary>
        private readonly DateTime updateTime = DateTime.UtcNow;

        #endregion

        #region Constructors and Destructor

        public SaveEnvironmentCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        #endregion

        #region Public Methods

        public void Execute(
            Guid agentId, 
            Guid environmentId, 
            string address, 
            string fqdn, 
            string usernameAndDomain, 
            bool isCluster, 
            short osMajorVersion, 
            short osMinorVersion, 
            string osType, 
            string osVersion)
        {
            using (IDataContextAccess dataContextAccess = this.databaseFactory.GetDataContext())
            {
                // Single throws InvalidOperationException when no agent, or more than one agent,
                // has this id, so an unknown agent stops the save before anything is written.
                var agent = dataContextAccess.GetTable<Agent>().Where(agent1 => agent1.agentID == agentId).Single();
                // SingleOrDefault gives null when the agent has no environment with this id, which
                // selects the insert path; it throws if two or more match.
                Environment environment =
                    agent.Environments.Where(env => env.EnvironmentId == environmentId).SingleOrDefault();

                // A new environment row stores the agent's surrogate key as its owner, not the
                // agent's Guid.
                this.InsertOrUpdateEnvironment(
                    environmentId,
                    agent.AgentSurrogateID,
                    address,
                    fqdn,
                    usernameAndDomain,
                    isCluster,
                    osMajorVersion,
                    osMinorVersion,
                    osType,
                    osVersion,
                    dataContextAccess,
                    environment);
            }
        }

        /// <summary>
        /// This error is called when attempting to validate that the address and environmentId pair agree with what
        /// currently exists in the database.
        /// </summary>
        public void ValidateEnvironmentIdAndAddress(Guid agentId, string environmentId, string address)
        {
            using (IDataContextAccess dataContextAccess = this.databaseFactory.GetDataContext())
            {
                // An unknown agent ends validation with InvalidOperationException from Single
                // rather than with a DataAccessException.
                var agent = dataContextAccess.GetTable<Agent>().Where(agent1 => agent1.agentID == agentId).Single();

                // An empty id means a new registration, so the only conflict checked is an
                // existing environment whose Name equals the address ignoring case; for example,
                // "srv01" clashes with a stored "SRV01".
                if (string.IsNullOrEmpty(environmentId))
                {
                    // Find the environment with the same address
                    if (agent.Environments.Where(env => env.Name.ToUpperInvariant() == address.ToUpperInvariant()).Any())
                    {
                        // This means there is another environment that exists with the same address we are trying to validate but the environment id doesn't match
                        throw new DataAccessException(
                            DataAccessException.ReasonType
                                .CannotRegisterNewEnvironmentThatIsAlreadyRegisteredWithAgent);
                    }
                }
                else
                {
                    // A string that is not a valid Guid makes this constructor throw
                    // FormatException before any lookup.
                    var environmentIdGuid = new Guid(environmentId);
                    var environments = agent.Environments.Where(env => env.EnvironmentId == environmentIdGuid);
                    // Exactly one match is required: zero matches and more than one match each
                    // raise their own reason, and the address is not compared on this path.
                    if (environments.Count() == 0)
                    {
                        throw new DataAccessException(
                            DataAccessException.ReasonType.EnvironmentNotCurrentlyRegisteredWithAgent);
                    }

                    if (environments.Count() > 1)
                    {
                        throw new DataAccessException(
                            DataAccessException.ReasonType.EnvironmentAlreadyRegisteredMultipleTimesWithAgent);
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Inserts or updates the environment retaining the data in the database
        /// </summary>
        private void InsertOrUpdateEnvironment(Guid environmentId, int agentSurrogateId, string address, string fqdn, 
        string usernameAndDomain, bool isCluster, short osMajorVersion, short osMinorVersion, 
        string osType, string osVersion, IDataContextAccess dataContextAccess, Environment environment)
        {
            // Try to create the credential if it exists
            int credentialsId = this.InsertOrUpdateCredentials(usernameAndDomain, dataContextAccess, environment);

            // An existing row is changed in place and tracked by the context, so no insert is
            // queued, and its CreatedOn and AgentSurrogateID are left as they were. A missing
            // osType becomes "UNKNOWN" and a null osVersion becomes an empty string, the same
            // defaults the insert branch uses.
            if (environment != null)
            {
                environment.IsCluster = isCluster;
                environment.LastCacheUpdate = this.updateTime;
                environment.Name = address;
                environment.FQDN = fqdn;
                environment.OsMajorVersion = osMajorVersion;
                environment.OsMinorVersion = osMinorVersion;
                environment.OsType = string.IsNullOrEmpty(osType) ? "UNKNOWN" : osType;
                environment.OsVersion = osVersion ?? string.Empty;
                environment.CredentialsId = credentialsId;
            }
            else
            {
                environment = new Environment
                                  {
                                      EnvironmentId = environmentId,
                                      AgentSurrogateID = agentSurrogateId,
                                      Name = address,
                                      FQDN = fqdn,
                                      IsCluster = isCluster,
                                      CredentialsId = credentialsId,
                                      OsMajorVersion = osMajorVersion,
                                      OsMinorVersion = osMinorVersion,
                                      OsType = string.IsNullOrEmpty(osType) ? "UNKNOWN" : osType,
                                      OsVersion = osVersion ?? string.Empty,
                                      CreatedOn = this.updateTime, 
                                      LastCacheUpdate = this.updateTime
                                  };

                // InsertOnSubmit only queues the new row; it is written by the SubmitChanges call
                // below.
                dataContextAccess.GetTableForModification<Environment>().InsertOnSubmit(environment);
            }

            // This single SubmitChanges writes the environment changes; credential changes may
            // already have been submitted inside InsertOrUpdateCredentials.
            dataContextAccess.DataContext.SubmitChanges();
        }

        /// <summary>
        /// Returns the credentials id the environment should reference. An existing environment
        /// that already has a Credential keeps that row and its id, gets the split domain and
        /// username plus the shared timestamp, and is submitted at once. In every other case,
        /// including a new environment, CreateNewCredential produces the id.
        /// </summary>
        private int InsertOrUpdateCredentials(string usernameAndDomain, IDataContextAccess dataContextAccess, Environment environment)
        {
            int credentialsId = 0;

            if (environment != null)
            {
                // Domain and username are split here only for the update branch;
                // CreateNewCredential receives the combined string instead.
                string domain = CredentialsHelper.ExtractDomain(usernameAndDomain);
                string username = CredentialsHelper.ExtractUsername(usernameAndDomain);

                if (environment.Credential != null)
                {
                    credentialsId = environment.CredentialsId;
                    environment.Credential.Domain = domain;
                    environment.Credential.UserName = username;
                    environment.Credential.LastCacheUpdate = this.updateTime;
                    dataContextAccess.DataContext.SubmitChanges();
                }
                else
                {
                    credentialsId = CredentialsHelper.CreateNewCredential(usernameAndDomain, dataContextAccess);
                }
            }
            else
            {
                credentialsId = CredentialsHelper.CreateNewCredential(usernameAndDomain, dataContextAccess);
            }

            return credentialsId;
        }

        #endregion
    }
}
