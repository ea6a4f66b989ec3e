/*
 * Extends a normal agent with cluster-host operations: listing the virtual servers the host
 * reports and registering a new one. Registration runs in a fixed order. It picks an id, has the
 * agent create the server and return its certificate and auth key, stores the new agent with a
 * certificate hash, flags the host for reboot, then adds the agent to every user of the host.
 * BamsExceptions from agent calls and any repository failure become ClusterBusinessException with
 * a step-specific reason, and earlier steps are not undone when a later one fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents.Cluster;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.Utility;
using TalviVel.Utility;

namespace TalviVel.UI.Shared.Business.Agents
{
    [Serializable]
    public class ClusterAgent : NormalAgent, IClusterAgent
    {
        #region Constructor & Finalizer
        
        public ClusterAgent(IAgentAccess agentAccess, SystemInfo systemInfo)
            : base(agentAccess, systemInfo)
        {
            // Leave the Job initialization up to the Consumer of the Agent objects (e.g. see the implementation of Company.LoadAgents).
        }
        #endregion

        #region Public Methods
        
        /// <summary>
        /// Sends the status by its enum name and wraps each returned VirtualServerInfo in a
        /// VirtualServer; the read-only result keeps callers from changing the list.
        /// </summary>
        public ReadOnlyCollection<VirtualServer> LoadVirtualServers(VirtualServerStatus virtualServerStatus)
        {
            ReadOnlyCollection<VirtualServerInfo> virtualServerInfoList;

            try
            {
                virtualServerInfoList = agentAccess.LoadVirtualServers(virtualServerStatus.ToString());
            }
            catch (BamsException bamsException)
            {
                throw new ClusterBusinessException(ClusterBusinessException.ReasonType.LoadVirtualServersFailed, bamsException.Message, bamsException);
            }
            catch (Exception)
            {
                // Other exceptions are rethrown unchanged, keeping their stack trace.
                throw;
            }

            var virtualServers = new System.Collections.Generic.List<VirtualServer>();
            virtualServers.AddRange(virtualServerInfoList.Select(virtualServer => new VirtualServer(virtualServer)));

            return new ReadOnlyCollection<VirtualServer>(virtualServers);
        }

        public void RegisterVirtualServer(IAgentRepository agentRepository, Guid clusterHostAgentId, VirtualServer virtualServer)
        {
            byte[] certificate, authKey;
            // Generated here so the agent, the database row and the user lists all share the same
            // id.
            var virtualAgentId = Guid.NewGuid();

            var soapNewVirtualServer = CreateSoapNewVirtualServer(virtualAgentId, virtualServer);
            var newVirtualServerSystemInfo = CreateNewVirtualServer(soapNewVirtualServer, out certificate, out authKey);

            AddNewVirtualServerAgentWithIdToDatabase(agentRepository, clusterHostAgentId, virtualAgentId, newVirtualServerSystemInfo.SystemName, certificate, authKey);

            SetIsRebootRequired(); // safer not to depend on server events

            // Runs last, so a failure here leaves the agent stored and the reboot flag set.
            AssignVirtualServerAgentToUsers(agentRepository, clusterHostAgentId, virtualAgentId);
        }

        #endregion

        #region Private Methods
        
        private NewVirtualServer CreateSoapNewVirtualServer(Guid virtualAgentId, VirtualServer virtualServer)
        {
            return new NewVirtualServer
            {
                agentId = virtualAgentId.ToString(),
                fqdn = virtualServer.FullyQualifiedDomainName,
                ipAddress = virtualServer.IPAddress,
                location = virtualServer.Location,
                systemName = virtualServer.SystemName,
            };
        }
        
        private SystemInfo CreateNewVirtualServer(NewVirtualServer soapNewVirtualServer, out byte[] certificate, out byte[] authKey)
        {
            try
            {
                // The agent call fills certificate and authKey and returns the system info, whose
                // SystemName is used for the database record.
                return new SystemInfo(agentAccess.CreateVirtualServer(soapNewVirtualServer, out certificate, out authKey));
            }
            catch(BamsException bamsException)
            {
                throw new ClusterBusinessException(ClusterBusinessException.ReasonType.RegisterVirtualServerFailed, bamsException.Message, bamsException);
            }
            catch(Exception)
            {
                throw;
            }
        }
        
        private void AddNewVirtualServerAgentWithIdToDatabase(IAgentRepository agentRepository, Guid clusterHostAgentId, Guid virtualAgentId, string systemName, byte[] certificate, byte[] authKey)
        {
            try
            {
                var newCertificate = new X509Certificate2(certificate);
                // The hash is computed with the certificate's signature algorithm and stored with
                // the raw certificate. Certificate bytes that do not parse fail here and are
                // wrapped like repository errors.
                var expectedHash = newCertificate.GetCertHashBytesBasedOnCertSignatureAlgorithm();

                agentRepository.CreateNewVirtualAgent(clusterHostAgentId, virtualAgentId, systemName, authKey, certificate, expectedHash);
            }
            catch(Exception exception)
            {
                throw new ClusterBusinessException(ClusterBusinessException.ReasonType.AddNewVirtualServerAgentToDatabaseFailed, exception.Message, exception);
            }
        }
        
        private void AssignVirtualServerAgentToUsers(IAgentRepository agentRepository, Guid clusterHostAgentId, Guid virtualAgentId)
        {
            try
            {
                // get list of users
                var userIDList = agentRepository.LoadUserIDListByAgentID(clusterHostAgentId);

                // If the cluster host has no users, the new agent is assigned to nobody.
                if (userIDList != null && userIDList.Any())
                {
                    foreach (var userID in userIDList)
                    {
                        var agentList = agentRepository.LoadUserAgents(userID);

                        List<Guid> agents;
                        
                        // A user's current agent ids are saved together with the new one; a user
                        // with no agents gets a list holding only the new id.
                        if (agentList != null && agentList.Any())
                        {
                            // get list of agentids for the user
                            agents = agentList.Select(agentInfo => agentInfo.Id).ToList();
                            agents.Add(virtualAgentId);
                        }
                        else
                        {
                            agents = new List<Guid> {virtualAgentId};
                        }

                        agentRepository.SaveUserAgents(userID, agents);
                    }
                }
            }
            catch (Exception exception)
            {
                // An exception for one user stops the loop, so users later in the list are not
                // updated while earlier ones already are.
                throw new ClusterBusinessException(ClusterBusinessException.ReasonType.AssignVirtualServerAgentToUsersFailed, exception.Message, exception);
            }
        }
        #endregion
    }
}
