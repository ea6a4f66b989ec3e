/*
 * Shared state for one wizard run: agent, job, credentials, the loaded vault and safesets, option
 * objects, and the per-page view models and summary entries. The constructors only store their
 * inputs. InitWizardSession must run next: it loads what the wizard type needs and creates the
 * ViewModels and SummaryList dictionaries that ResetModels and the pages rely on. The summary keys
 * come from the wizard sequence that the sequence factory picks for this model, so WizType must be
 * final before that lookup.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Mount;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.WinCC.Workflows.Code
{

    public class WinCCWizardModel
    {
        public IAgentFactory AgentFactory { get; set; }

        public Uri AgentUri { get; set; }

        public IAgent Agent { get; set; }

        public TalviVel.UI.Shared.Business.Vaults.Vault Vault { get; set; }

        public IJob Job { get; set; }

        public JobTypeName Plugin { get; set; }

        public Int32 ProcessId { get; set; }

        public String JobId { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public string Domain { get; set; }

        public string LastStep { get; set; }

        public IEnumerable<Safeset> Safesets { get; set; }

        public IEnumerable<AgentConnectionInfo> AgentInfos { get; set; }

        /// <summary>
        /// Null until InitWizardSession runs; keyed by name.
        /// </summary>
        public Dictionary<String, ViewModelBase> ViewModels;
        /// <summary>
        /// Seeded with the sequence's summary keys, each with a null value, for the pages to fill
        /// in. A duplicate key from the sequence would make Add throw.
        /// </summary>
        public Dictionary<String, SummaryItem> SummaryList;

        public AbstractRestoreOptions RestoreOptions { get; set; }

        public BackupOptions BackupOptions { get; set; }

        public MountOptions MountOptions { get; set; }

        public WizardType WizType { get; set; }
       
        #region interal field - hide from WinCC code

        /// <summary>
        /// The wizard sequence factory object for this wizard model.
        /// </summary>
        /// <remarks>An instance of this type is automatically created when a wizard model instance is constructed.</remarks>
        public WizardSequenceFactory SequenceFactory { get { return this.sequenceFactory; } }

        /// <summary>
        /// Private field for holding the sequence factory instance.
        /// </summary>
        private WizardSequenceFactory sequenceFactory = new WizardSequenceFactory();
        #endregion

        public WinCCWizardModel()
        {
            // Only Plugin is set; WizType keeps its default value and the other members stay null.
            this.Plugin = JobTypeName.None;
        }

        public WinCCWizardModel(WizardType wizardType, IAgentFactory agentFactory, Uri agentUri, IAgent agent, String jobId, IJob job, JobTypeName jobPlugin, string user, string password, string domain)
        {
            this.AgentFactory = agentFactory;
            this.AgentUri = agentUri;
            this.Agent = agent;
            this.JobId = jobId;
            this.Job = job;
            this.Plugin = jobPlugin;
            this.User = user;
            this.Password = password;
            this.Domain = domain;
            this.WizType = wizardType;
        }

        public void InitWizardSession()
        {
            // Only the parts the wizard type needs are loaded. Restore and Backup need Job to be
            // set, and SelectJobToRestore and a mount without a job create the agent from AgentUri.
            switch (this.WizType)
            {
                case WizardType.Restore:
                    // Agent and Job must both be set for a restore session. The vault, safesets
                    // and default restore options are all loaded here, up front.
                    this.Vault = this.Agent.LoadVault(this.Job.VaultReference);
                    this.Safesets = this.Job.LoadSafesets();
                    this.RestoreOptions = this.Job.GetDefaultRestoreOptions();
                    break;
                case WizardType.Backup:
                    this.BackupOptions = this.Job.GetDefaultBackupOptions();
                    break;
                case WizardType.WinCCMount:
                    // The console's mount wizard is the mount of a job picked from a vault.
                    this.WizType = WizardType.Mount;
                    goto case WizardType.Mount;
                case WizardType.Mount:
                    // A plugin of None replaces any agent passed in with a direct agent for
                    // AgentUri; any other plugin keeps the agent passed in.
                    if (this.Plugin == JobTypeName.None)
                    {
                        this.Agent = this.AgentFactory.GetDirectAgent(this.AgentUri);
                    }
                    break;
                case WizardType.SelectJobToRestore:
                    this.Agent = this.AgentFactory.GetDirectAgent(this.AgentUri);
                    break;
                default:
                    break;
            }
            // Created after the switch and created anew on each call, so calling again discards
            // earlier view models and summary items.
            this.ViewModels = new Dictionary<string, ViewModelBase>();
            SummaryList = new Dictionary<String, SummaryItem>();
            // The sequence must derive from BaseWizardSequence, or the cast throws.
            foreach (String key in ((BaseWizardSequence)this.SequenceFactory.GetWizardSequence(this)).GetSummaryKeys())
            {
                this.SummaryList.Add(key, null);
            }
        }
    
        private String productName;
        public string ProductName
        {
            get
            {
                // The name is cached after the first lookup. When the entry assembly has no
                // product attribute, the field stays null, so each read repeats the lookup and
                // returns null.
                if (productName == null)
                {
                    Assembly entryAssembly = Assembly.GetEntryAssembly();
                    if (entryAssembly != null)
                    {
                        object[] objArray = 
                       entryAssembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                        if ((objArray != null) && (objArray.Length != 0))
                        {
                            productName = ((AssemblyProductAttribute)objArray[0]).Product;
                        }
                    }
                    else
                    {
                        // Used only when there is no entry assembly.
                        productName = "talviVel Wizard";
                    } 
                }
                return productName;
            }
        }

        /// <summary>
        /// Sets the named entries to null instead of removing them, so their keys remain; unknown
        /// names are skipped. InitWizardSession must have run first, since ViewModels is null
        /// before that.
        /// </summary>
        public void ResetModels(params string[] names)
        {
            foreach (String name in names)
            {
                if (this.ViewModels.ContainsKey(name))
                {
                    this.ViewModels[name] = null;
                }
            }
        }
    }
}
