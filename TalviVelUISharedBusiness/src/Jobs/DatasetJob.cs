/*
 * Local file system job built on AbstractJob. Loading reads the job's sources into an include
 * selection, and saving writes that selection back into the LOCAL_FILE source of the outgoing job
 * config. LoadIncludeItems accepts LOCAL_FILE and SYSTEM_STATE sources and throws if neither
 * appears; exclusions and system-state selections load nothing here. Catalog search and browsing
 * use the file system catalog types keyed by this job's reference. Default restore options rename
 * incoming files on collision and restore to the original location.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Jobs.Backup;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Represents a Local File System Job
    /// </summary>
    public class DatasetJob : AbstractJob, IDatasetJob
    {
        internal DatasetJob(JobConfig jobConfig, AgentConfiguration agentConfiguration, IAgentInternal agent)
            : base(jobConfig, agentConfiguration, agent)
        {
        }

        internal DatasetJob(AgentConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : base(agentConfiguration, agent, vaultReference)
        {
        }

        /// <summary>
        /// Each source's dataSource string is compared with the enum member's name, and sources of
        /// any other kind are skipped. An empty array, or one with no matching source, throws.
        /// </summary>
        protected override void LoadIncludeItems(JobSource[] jobSources)
        {
            if (jobSources == null) throw new ArgumentNullException("jobSources");
            var found = false;
            foreach (JobSource soap in jobSources)
            {
                if (soap.dataSource == Include.DataSourceType.LOCAL_FILE.ToString())
                {
                    // With several LOCAL_FILE sources, each call replaces includeItemCollection,
                    // so the last one wins.
                    LoadDatasetItems(soap);
                    found = true;
                }
                else if (soap.dataSource == Include.DataSourceType.SYSTEM_STATE.ToString())
                {
                    // SYSTEM_STATE still counts as a found selection even though LoadSystemState
                    // loads nothing.
                    LoadSystemState(soap);
                    found = true;
                }
            }

            if(!found)
                throw new Exception("Failed to find a selection for the job");
        }

        protected override void LoadExcludeItems(JobSource[] jobSources)
        {
        }

        private void LoadDatasetItems(JobSource jobSource)
        {
                // Replaces any collection built from an earlier source rather than merging into
                // it.
                this.includeItemCollection = new BackupSelectionItemCollection(jobSource, this, true);
        }

        protected override void CreateExcludeCollection()
        {
        }

        private void LoadSystemState(JobSource source)
        {
        }

        public override ICatalogSearcher GetCatalogSearcher(IEnumerable<uint> safestIds)
        {
            // Passes JobType.Undefined, not this job's own type, together with the requested
            // safeset ids.
            return new FileSystemCatalogSearcher(agent, jobReference, safestIds, JobType.Undefined);
        }

        public override IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag = null)
        {
            return new FileSystemCatalogBrowseTree(this.agent, this.jobReference, safesetIds);
        }

        public override AbstractRestoreOptions GetDefaultRestoreOptions()
        {
            // The base method fills the generic defaults into the new LocalFileRestoreOptions
            // before the file-specific values are set.
            LocalFileRestoreOptions res = base.GetDefaultRestoreOptions(new LocalFileRestoreOptions()) as LocalFileRestoreOptions;
            // On a name collision the incoming file is renamed, so the existing file is left in
            // place.
            res.RenameOverwrite = RestoreCollisionAction.RENAME_INCOMING;
            res.RestoreToOriginalLocation = true;
            return res;

        }

        internal override JobConfig ToSoapObject()
        {
            JobConfig soap = base.ToSoapObject();
            
            // When the base produced no sources, a single LOCAL_FILE source is created so the
            // include selection has a place to be written.
            if (soap.sources == null) // add local file systme source
            {
                var sources = new List<JobSource>();
                sources.Add(new JobSource(TalviVel.Shared.Constants.DataSourceType.LOCAL_FILE));
                soap.sources = sources.ToArray();
            }
            // Saving matches on the DataSource property, while loading matches on the raw
            // dataSource string. Only LOCAL_FILE sources get the include selection, and other
            // sources keep whatever the base wrote.
            foreach (JobSource source in soap.sources)
            {
                if (source.DataSource == TalviVel.Shared.Constants.DataSourceType.LOCAL_FILE)
                {
                    source.include = this.includeItemCollection.ToSoapObject();
                }
            }

            return soap;

        }

    }


}
