using System;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Adds the agent of a clustered virtual server. It runs on the cluster host, so it takes the
    /// host's company, platform and version; its keys are stored as Base64 text.
    /// </summary>
    public class CreateNewVirtualServerCommand : ICreateNewVirtualServerCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public CreateNewVirtualServerCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(AgentInfoDto clusterAgent, Guid virtualAgentId, string systemName, byte[] authKey, byte[] certificate, byte[] publicKeyHash)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                dataContext.GetTableForModification<Linq.Agent>().InsertOnSubmit(new Linq.Agent
                {
                    agentID = virtualAgentId,
                    agentName = systemName,
                    systemName = systemName,
                    authKey = authKey == null ? null : Convert.ToBase64String(authKey),
                    certificate = certificate == null ? null : Convert.ToBase64String(certificate),
                    publicKeyHash = publicKeyHash == null ? null : Convert.ToBase64String(publicKeyHash),
                    type = AgentType.VirtualServer.ToString(),
                    companyID = clusterAgent.CompanyId,
                    fqdn = clusterAgent.FullyQualifiedDomainName,
                    ipAddress = clusterAgent.IPAddress,
                    user = clusterAgent.User,
                    architecture = clusterAgent.SystemArchitecture,
                    osType = clusterAgent.OsType,
                    osVersion = clusterAgent.OsVersion,
                    osMajorVersion = clusterAgent.OsMajorVersion,
                    osMinorVersion = clusterAgent.OsMinorVersion,
                    agentVersion = clusterAgent.AgentVersion,
                    buildDate = clusterAgent.BuildDate,
                    majorVersion = (short)clusterAgent.MajorVersion,
                    minorVersion = (short)clusterAgent.MinorVersion,
                    patchVersion = (short)clusterAgent.PatchVersion,
                    buildVersion = clusterAgent.BuildVersion,
                    AgentMode = clusterAgent.AgentMode,
                    SingleJobOnly = clusterAgent.SingleJobOnly,
                    UpgradeStatus = DatabaseAgentUpgradeEventRepositoryAccess.IdleStatus
                });
                dataContext.DataContext.SubmitChanges();
            }
        }
    }
}
