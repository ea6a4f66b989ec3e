/*
 * Extends the normal agent with vSphere work: it checks restore options before passing a restore
 * to the base class, loads hosts, datastores and datastore folder names through the shared
 * agentAccess object, and starts or cancels rapid VM recovery migrations. Each loader makes one
 * agentAccess call, turns a BamsException into a VSphereBusinessException with a matching reason,
 * and wraps the SOAP live objects in business objects. Every rapid recovery path first checks
 * AgentFeatures.SupportsVmwareRapidVMRecovery and throws AgentBusinessException when the agent
 * lacks it, so no agent call is made in that case.
 */
namespace TalviVel.UI.Shared.Business.Agents
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Net;
    using TalviVel.Shared;
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.Shared.Constants;
    using TalviVel.UI.Shared.Business.Agents.Vsphere;
    using TalviVel.UI.Shared.Business.Common;
    using TalviVel.UI.Shared.Business.Jobs;
    using TalviVel.UI.Shared.Business.Jobs.Restore;
    using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
    using TalviVel.UI.Shared.DataAccess;
    using TalviVel.UI.Shared.Resources;
    using Restore = TalviVel.UI.Shared.Business.Jobs.Restore;

    [Serializable]
    public class VsphereAgent : NormalAgent, IVsphereAgentInternal
    {
        public VsphereAgent(IAgentAccess agentAccess, SystemInfo systemInfo)
            : base(agentAccess, systemInfo)
        {
        }

        /// <summary>
        /// Only the first options entry is inspected. ElementAtOrDefault gives null for an empty
        /// array, and the as-cast gives null for any other options type, so both end in
        /// ArgumentException. The rapid recovery feature check runs before base.StartRestore, so an
        /// unsupported request never reaches the agent.
        /// </summary>
        public override int StartRestore(JobReference jobReference, params AbstractRestoreOptions[] restoreOptionsArray)
        {
            VSphereRestoreOptions vsphereRestoreOptions = restoreOptionsArray.ElementAtOrDefault(0) as VSphereRestoreOptions;

            if (vsphereRestoreOptions == null)
            {
                throw new ArgumentException(Messages.VSphereRestoreInvalidParameterType, "restoreOptionsArray");
            }

            if (vsphereRestoreOptions.RestoreMode.IsRapidVMRecoveryMode && !AgentFeatures.SupportsVmwareRapidVMRecovery)
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.RapidVMRecoveryIsNotSupported);
            }

            return base.StartRestore(jobReference, restoreOptionsArray);
        }

        /// <summary>
        /// Hosts come back sorted by name; for example, agent order "esx-b", "esx-a" becomes
        /// "esx-a", "esx-b". A live object that is not of Host type makes the VsphereHost
        /// constructor throw ArgumentException outside the try block, so that error is not wrapped.
        /// </summary>
        public ReadOnlyCollection<VsphereHost> LoadVsphereHostCollection()
        {
            ReadOnlyCollection<DataSourceLiveObject> vsphereHostCollectionSoap;
            try
            {
                vsphereHostCollectionSoap = this.agentAccess.LoadVsphereHostCollection();
            }
            catch (BamsException ex)
            {
                throw new VSphereBusinessException(VSphereBusinessException.ReasonType.LoadHostsFailed, ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            List<VsphereHost> vsphereHostList = new List<VsphereHost>();
            vsphereHostList.AddRange(vsphereHostCollectionSoap.Select(vsphereHostSoap =>
            {
                return new VsphereHost(vsphereHostSoap);
            }));

            // NameCompare yields a new comparer on each call. Its Compare method is passed as a
            // Comparison delegate that orders hosts by string.CompareTo on Name, which is
            // culture-sensitive.
            vsphereHostList.Sort(VsphereHost.NameCompare.Compare);

            return new ReadOnlyCollection<VsphereHost>(vsphereHostList);
        }

        /// <summary>
        /// hostUuId is passed to agentAccess unchanged, including null. The result is sorted by
        /// datastore name the same way as hosts. A live object that is not a Datastore, or that
        /// lacks a HostUuids list, makes the VsphereDatastore constructor throw ArgumentException
        /// outside the try block.
        /// </summary>
        public ReadOnlyCollection<VsphereDatastore> LoadVsphereDatastoreCollection(string hostUuId = null)
        {
            ReadOnlyCollection<DataSourceLiveObject> vsphereDatastoreCollectionSoap;
            try
            {
                vsphereDatastoreCollectionSoap = this.agentAccess.LoadVsphereDatastoreCollection(hostUuId);
            }
            catch (BamsException ex)
            {
                throw new VSphereBusinessException(VSphereBusinessException.ReasonType.LoadDataStoresFailed, ex.Message, ex);
            }
            catch (Exception ex)
            {
                throw ex;
            }

            List<VsphereDatastore> vsphereDatastoreList = new List<VsphereDatastore>();
            vsphereDatastoreList.AddRange(vsphereDatastoreCollectionSoap.Select(vsphereHostSoap =>
            {
                return new VsphereDatastore(vsphereHostSoap);
            }));

            vsphereDatastoreList.Sort(VsphereDatastore.NameCompare.Compare);

            return new ReadOnlyCollection<VsphereDatastore>(vsphereDatastoreList);
        }

        /// <summary>
        /// Returns only the name of each folder live object, in the order the agent sent them, with
        /// no sorting. Unlike the other loaders, the wrapped exception gets no message text, so its
        /// single format argument is null.
        /// </summary>
        public ReadOnlyCollection<string> LoadDatastoreFoldersCollection(string datastoreId)
        {
            // Null and empty IDs are both rejected with ArgumentNullException before any agent
            // call is made.
            if (string.IsNullOrEmpty(datastoreId))
            {
                throw new ArgumentNullException("datastoreId");
            }
            
            ReadOnlyCollection<DataSourceLiveObject> datastoreFoldersCollectionSoap;
            try
            {
                datastoreFoldersCollectionSoap = this.agentAccess.LoadVsphereDatastoreFoldersCollection(datastoreId);
            }
            catch (BamsException ex)
            {
                throw new VSphereBusinessException(VSphereBusinessException.ReasonType.LoadDatastoreFoldersFailed, ex);
            }
            catch (WebException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            List<string> vsphereDatastoreFolderList = new List<string>();
            vsphereDatastoreFolderList.AddRange(datastoreFoldersCollectionSoap.Select(datastoreFolder =>
            {
                return datastoreFolder.name;
            }));

            return new ReadOnlyCollection<string>(vsphereDatastoreFolderList);
        }

        /// <summary>
        /// Both Support methods only read agent feature flags and make no agent call.
        /// </summary>
        public bool SupportSingleVMMount()
        {
            return AgentFeatures.SupportsVMGranularRestore;
        }

        public bool SupportIntegratedVCenterManagement()
        {
            return AgentFeatures.SupportIntegratedVCenterManagement;
        }

        /// <summary>
        /// Maps the first options entry to a job type: rapid VM recovery mode gives RvmrRestore,
        /// and any other mode gives Restore. A missing or non-vSphere first entry throws
        /// ArgumentNullException here, unlike the ArgumentException thrown in StartRestore.
        /// </summary>
        protected override JobOperationTypes GetJobOperation(AbstractRestoreOptions[] restoreOptionsArray)
        {
            VSphereRestoreOptions vSphereRestoreOptions = restoreOptionsArray.ElementAtOrDefault(0) as VSphereRestoreOptions;

            if (vSphereRestoreOptions == null)
            {
                throw new ArgumentNullException("vSphereRestoreOptions");
            }

            return vSphereRestoreOptions.RestoreMode.IsRapidVMRecoveryMode ? JobOperationTypes.RvmrRestore : JobOperationTypes.Restore;
        }

        /// <summary>
        /// Checks run in this order: feature support, then a LoadProgress call for processId whose
        /// TemporaryDatastoreUUID is compared with the target. Equal strings (ordinal,
        /// case-sensitive) throw TemporaryDatastoreSameAsPermanent. LoadProgress sits outside the
        /// try block, so its errors are not wrapped; only a BamsException from the migration call
        /// becomes MigrateRVMRFailed.
        /// </summary>
        public void StartVSphereRvmrMigration(int processId, string migrateDatastoreUuid)
        {
            if (!AgentFeatures.SupportsVmwareRapidVMRecovery)
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.RapidVMRecoveryIsNotSupported);
            }
            if (this.agentAccess.LoadProgress(processId).TemporaryDatastoreUUID == migrateDatastoreUuid)
            {
                throw new VSphereBusinessException(VSphereBusinessException.ReasonType.TemporaryDatastoreSameAsPermanent);
            }
            try
            {
                this.agentAccess.StartVSphereRvmrMigration(processId, migrateDatastoreUuid);
            }
            catch (BamsException ex)
            {
                throw new VSphereBusinessException(VSphereBusinessException.ReasonType.MigrateRVMRFailed, ex);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only the feature check guards cancellation, and errors from the agent call propagate
        /// unwrapped.
        /// </summary>
        public void CancelVSphereRvmrMigration(int processId)
        {
            if (!AgentFeatures.SupportsVmwareRapidVMRecovery)
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.RapidVMRecoveryIsNotSupported);
            }
            this.agentAccess.CancelVSphereRvmrMigration(processId);
        }
    }
}
