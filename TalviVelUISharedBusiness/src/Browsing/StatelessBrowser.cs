/*
 * Static entry points that each perform one browse or vault operation and keep no tree between
 * calls. Each builds a fresh browse tree or Computer from its arguments, sets up paging, runs a
 * single query and returns the result. Restore browsing uses the agent's catalog browse tree for
 * one safeset. Backup browsing uses the agent's object browse tree, and alternate safeset
 * locations use a newly built AlternateSafesetLocationBrowseTree. CreateCatalogNode rebuilds one
 * catalog node from stored fields by node type, and the two vault methods wrap a Computer to list
 * or download jobs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog;
using TalviVel.UI.Shared.Business.Browsing.SQL.Catalog;
using TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog;
using TalviVel.UI.Shared.Business.Browsing.VIMG.Catalog;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public class StatelessBrowser
    {
        /// <summary>
        /// Lists one page, or all, of the children of nodeId inside a single safeset of a restore
        /// job. The tree is created anew from jobId, jobType and propertyBag on every call.
        /// </summary>
        public static List<INode> LoadRestoreChildNodes(IAgent agent, string nodeId, JobType jobType, string jobId,
                                                        uint safesetId, VSphereRestoreMode restoreMode, bool enablePaging, uint pageSize, uint pageNumber, PropertyBag propertyBag)
        {
            // The catalog tree is scoped to this one safeset only.
            uint[] safesetIds = {safesetId};
            JobReference jobReference = new JobReference(jobId);

            ICatalogBrowseTree tree = agent.GetCatalogBrowseTree(jobReference, safesetIds, jobType, propertyBag);
            IEnumerable<INode> nodes = null;
            
            tree.EnablePaging = enablePaging;
            // Only if paging is enabled, set page size for catalog browse tree.
            // Otherwise default page size should be used.
            if (enablePaging)
            {
                tree.PageSize = pageSize;
            }
            VsphereCatalogBrowseTree vmTree;
            // Only vSphere catalog trees take a restore mode. For other tree types the restoreMode
            // argument has no effect.
            if ((vmTree = (tree as VsphereCatalogBrowseTree)) != null)
            {
                vmTree.RestoreMode = restoreMode;
            }
            // With paging on, only the page given by pageNumber is fetched. With paging off,
            // pageNumber is ignored and all children of nodeId in the safeset are requested.
            if (enablePaging)
            {
                nodes = tree.GetChildNodes(nodeId, safesetId, pageNumber);
            }
            else
            {
                nodes = tree.GetChildNodes(nodeId, safesetId);
            }
            // ToList enumerates the result now, so the caller gets a finished list even if the
            // tree returned a lazy sequence.
            return nodes.ToList();
        }

        /// <summary>
        /// Lists the children of nodeId in the live object browse tree of a backup job, passing
        /// credentials through to the tree in both paging modes.
        /// </summary>
        public static IEnumerable<INode> LoadBackupChildNodes(IAgent agent, string nodeId, JobType jobType, string jobId, 
                                                              Credentials credentials, bool enablePaging, uint pageSize, uint pageNumber)
        {
            // Requires an agent that also implements IAgentInternal, since the tree comes from
            // that interface.
            IObjectBrowseTree tree = (agent as IAgentInternal).GetObjectBrowseTree(jobType, null, jobId);
            tree.EnablePaging = enablePaging;
            // Only if paging is enabled, set page size for objectbrowse tree.
            // Otherwise default page size should be used.
            if (enablePaging) 
            {
                tree.PageSize = pageSize;
            }
            IEnumerable<INode> nodes = null;

            if (enablePaging)
            {
                nodes = tree.GetChildNodes(nodeId, pageNumber, credentials);
            } 
            else 
            {
                nodes = tree.GetChildNodes(nodeId, credentials);
            }
            // Returned as the tree gave it, unlike the other loaders. A lazy sequence would be
            // evaluated only when the caller enumerates it.
            return nodes;
        }

        /// <summary>
        /// Lists the entries under a location for an alternate safeset location, with the data
        /// source type chosen by the agent.
        /// </summary>
        public static List<INode> LoadAlternateSafesetLocationChildNodes(IAgent agent, string location,
                                                                         bool enablePaging, uint pageSize, uint pageNumber)
        {
            IAgentInternal agentInternal = agent as IAgentInternal;
            // The agent decides which data source type alternate locations use, and the new tree
            // is built for that type.
            TalviVel.Shared.Constants.DataSourceType dataSourceType = agentInternal.GetAlternateSafesetLocationSupportedDataSourceType();
            AlternateSafesetLocationBrowseTree tree = new AlternateSafesetLocationBrowseTree(agentInternal, dataSourceType);
            tree.EnablePaging = enablePaging;
            // Only if paging is enabled, set page size for the new alternate safeset location browse tree.
            // Otherwise default page size should be used.
            if (enablePaging)
            {
                tree.PageSize = pageSize;
            }
            IEnumerable<INode> nodes = null;

            // The location string serves as the node id, and no credentials are passed in either
            // paging mode.
            if (enablePaging)
            {
                nodes = tree.GetChildNodes(location, pageNumber, null);
            }
            else
            {
                nodes = tree.GetChildNodes(location, null);
            }

            // Copied into a list for the same reason as in LoadRestoreChildNodes.
            return nodes.ToList();
        }

        /// <summary>
        /// Rebuilds a single catalog node from flat fields by switching on its NodeType. The node
        /// is created without a parent, and an unknown type throws NotSupportedException.
        /// </summary>
        public static ICatalogNode CreateCatalogNode(IAgent agent, JobReference jobReference, NodeType nodeType,
                                                     string id, string internalName, string displayName, string internalPath, string displayPath,
                                                     uint safesetId, long size, DateTime? dateTime, TalviVel.Shared.Constants.JobTypeName jobType)
        {
            // A direct cast, so unlike the other methods a non-IAgentInternal agent fails here
            // with InvalidCastException.
            IAgentInternal agentInternal = (IAgentInternal) agent;

            switch (nodeType)
            {
                case NodeType.Device:
                    return new CatalogDevice(id, internalName, displayName, internalPath, displayPath, safesetId, dateTime, size, jobReference, agentInternal, null);
               
                case NodeType.Folder:
                    return new CatalogFolder(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, jobReference, agentInternal, null);
                
                case NodeType.File:
                    return new CatalogFile(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, agentInternal, null);

                case NodeType.SqlInstance:
                    // SQL nodes also receive the job type, wrapped from its name into a JobType.
                    return new CatalogSQLInstance(id, internalName, displayName, internalPath, displayPath, safesetId, dateTime, size, jobReference, agentInternal, null, new JobType(jobType));

                case NodeType.SqlDatabase:
                     return new CatalogSQLDatabase(id, internalName, displayName, internalPath, displayPath, safesetId, dateTime, size, agentInternal, null, new JobType(jobType));

                case NodeType.SystemState:
                    // The top-level system state node comes from the factory with an empty path
                    // and is identified by internalName and safesetId.
                    SystemStateCatalogNodeFactory ssFactory = new SystemStateCatalogNodeFactory(agentInternal, "");
                    return ssFactory.Create(internalName, safesetId);

                // These system state sub-nodes share one branch, which differs from the top-level
                // case only in passing internalPath to the factory instead of an empty string.
                case NodeType.SystemState_Rsm:
                case NodeType.SystemState_TerminalServices:
                case NodeType.SystemState_EventLogs:
                case NodeType.SystemState_SystemFiles:
                    SystemStateCatalogNodeFactory ssRsmFactory = new SystemStateCatalogNodeFactory(agentInternal, internalPath);
                    return ssRsmFactory.Create(internalName, safesetId);

                case NodeType.Exchange2003:
                    return new Exchange2003CatalogNode(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, jobReference, agentInternal, null);
                
                case NodeType.Exchange2003MSInfoStore:
                    return new Exchange2003CatalogMSInfoStoreNode(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, jobReference, agentInternal, null);
                    
                case NodeType.Exchange2003StorageGroup:
                    return new Exchange2003CatalogStorageGroupNode(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, jobReference, agentInternal, null);
               
                case NodeType.Exchange2003MailBoxFolder:
                    return new Exchange2003CatalogMailboxNode(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, jobReference, agentInternal, null);
                
                case NodeType.Exchange2007Server:
                    return new Exchange2007CatalogServerNode(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, jobReference, agentInternal, null);
               
                case NodeType.Exchange2007StorageGroup:
                    return new Exchange2007CatalogStorageGroupNode(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, jobReference, agentInternal, null);
                
                case NodeType.Exchange2007Database:
                    return new Exchange2007CatalogDatabaseNode(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, jobReference, agentInternal, null);

                case NodeType.Exchange2010Server:
                    return new Exchange2010CatalogServerNode(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, jobReference, agentInternal, null);

                case NodeType.Exchange2010Database:
                    return new Exchange2010CatalogDatabaseNode(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, jobReference, agentInternal, null);

                case NodeType.VM:
                    // The VM node gets fixed values for icon, host, datastores, appliance type and
                    // OS type string, not arguments. CatalogVM's constructor still checks that
                    // safesetId is non-zero and size non-negative, and throws otherwise.
                    return new CatalogVM(id, internalName, displayName, internalPath, displayName, safesetId, dateTime, size, IconType.VM, null, null, RecoveryApplianceType.VRA, "abc", agentInternal, null);
                   
                case NodeType.VMDK:
                    return new CatalogVMDKNode(id, internalName, displayName, internalPath, displayPath, safesetId, dateTime, size, agentInternal, null);

                // The volume image node is told its node type explicitly and takes no modification
                // time or job reference.
                case NodeType.VolumeImage:
                    return new VIMGCatalogNode(id, internalName, displayName, internalPath,
                                               displayPath, safesetId, size, agentInternal, null,
                                               NodeType.VolumeImage);
                default:
                    // Any type without a case, such as More or Wait, ends here.
                    throw new NotSupportedException("Node type [" + nodeType.ToString() + "] is not supported.");
            }                     
        }

        /// <summary>
        /// Builds a short-lived Computer from identity and connection fields and returns its vault
        /// job list copied into a List.
        /// </summary>
        public static List<JobInfo> LoadComputerJobsFromVault(Guid vaultComputerId, Guid computerId, string hostName,
                                                              string ipAddress, string domain, bool bypassSatellite,
                                                              uint customerLocationId, IAgent agent)
        {
            Computer computer = new Computer(vaultComputerId, computerId, hostName, ipAddress, domain, bypassSatellite,
                                             customerLocationId, agent as IAgentInternal);
            return computer.LoadJobInfoListFromVault().ToList();
        }

        /// <summary>
        /// Identifies the job to download by jobId and jobName only. The download is done by
        /// Computer.DownloadJobFromVault, and nothing is returned.
        /// </summary>
        public static void DownloadJobFromVault(Guid vaultComputerId, Guid computerId, string hostName,
                                                string ipAddress, string domain, bool bypassSatellite,
                                                uint customerLocationId, IAgent agent, string jobId, string jobName)
        {

            IAgentInternal agentInternal = agent as IAgentInternal;
            Computer computer = new Computer(vaultComputerId, computerId, hostName, ipAddress, domain, bypassSatellite,
                                             customerLocationId, agentInternal);
            JobInfo jobInfo = new JobInfo(jobId, jobName);
            computer.DownloadJobFromVault(jobInfo);
        }
    }
}
