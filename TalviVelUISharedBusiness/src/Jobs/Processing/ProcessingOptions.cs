/*
 * Holds a job's deferral, quick-scan, compression and retention settings and turns them into a
 * SOAP JobProcessing object. Two constructors start from an agent configuration and fill in
 * defaults. The third adopts an existing SOAP object and keeps its values where the agent allows
 * them. Every constructor sets soapObject, which ToSoapObject passes through Cloner.Clone and then
 * overlays with the current property values. Retention defaults come from GetDefaultRetention's
 * name-based fallback chain.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Vaults;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Processing
{
    /// <summary>
    /// Encapsulates job processing and options
    /// </summary>
    [Serializable]
    public class ProcessingOptions : BusinessObject, IProcessingOptions
    {
        /// <summary>
        /// Used by both configuration-based constructors; the constructor that adopts a SOAP object
        /// takes quickFileScan from that object instead.
        /// </summary>
        internal const bool QuickFileScanningDefault = true;

        /// <summary>
        /// Set only by the configuration-based constructors and read by
        /// SetDefaultOptionsOnSoapObject; it stays null after the constructor that adopts a SOAP
        /// object.
        /// </summary>
        private readonly AbstractConfiguration configuration;
        private readonly SOAP.JobProcessing jobProcessing;
        private VaultReference vaultReference;
        /// <summary>
        /// The base for every ToSoapObject call: either a new object filled by
        /// SetDefaultOptionsOnSoapObject, or the SOAP object passed to the third constructor.
        /// </summary>
        private SOAP.JobProcessing soapObject;

        /// <summary>
        /// Initializes a new instance of the ProcessingOptions class.
        /// </summary>
        /// <param name="configuration">The agent configuration</param>
        /// <param name="allowedCompressionLevels">The allowed compression levels supported by the agent.</param>
        internal ProcessingOptions(AbstractConfiguration configuration, ReadOnlyCollection<CompressionLevel> allowedCompressionLevels)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("agentConfiguration");
            }

            this.configuration = configuration;
            this.Deferring = new Deferring();
            this.AllowedRetentions = configuration.Retentions;

            this.AllowedCompressionLevels = allowedCompressionLevels;
            // This constructor always starts from the overridable previous-values default, without
            // checking it against allowedCompressionLevels.
            this.CompressionLevel = this.DefaultCompressionLevelForAgentsThatSupportPreviousValues;

            Retention defaultRetention = this.GetDefaultRetention();
            this.RetentionName = defaultRetention.Name;
            this.RetentionPolicyId = defaultRetention.PolicyId;

            this.EnableQuickFileScanning = QuickFileScanningDefault;
            this.soapObject = new TalviVel.Shared.AgentAPI.SOAP.JobProcessing();
            this.SetDefaultOptionsOnSoapObject();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessingOptions" /> class.
        /// </summary>
        /// <param name="configuration">The agent configuration</param>
        /// <param name="allowedCompressionLevels">CompressionLevels for the agent</param>
        /// <param name="allowedRetentions">Retention descriptions for this agent</param>
        /// <remarks>This constructor provides an abstraction from the SOAP object structure and sets defaults.</remarks>
        internal ProcessingOptions(AbstractConfiguration configuration, ReadOnlyCollection<CompressionLevel> allowedCompressionLevels, RetentionList allowedRetentions)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("agentConfiguration");
            }

            this.configuration = configuration;
            // A null or empty list is rejected here because GetDefaultRetention below needs at
            // least one entry to fall back on.
            if (allowedRetentions == null || allowedRetentions.Count == 0)
            {
                throw new RetentionBusinessException(RetentionBusinessException.ReasonType.RetentionlistCannotBeNullOrEmpty);
            }

            this.Deferring = new Deferring();
            this.EnableQuickFileScanning = QuickFileScanningDefault;
            this.soapObject = new TalviVel.Shared.AgentAPI.SOAP.JobProcessing();
            // Runs before AllowedRetentions is set; it reads configuration.Retentions[0] directly,
            // not the allowed list.
            this.SetDefaultOptionsOnSoapObject();

            this.AllowedCompressionLevels = allowedCompressionLevels;
            this.AllowedRetentions = allowedRetentions;

            // Prefers the smaller-output default when the agent lists it, and otherwise falls back
            // to the previous-values default; with the base defaults that means Smaller, else
            // Maximum.
            if (this.AllowedCompressionLevels.Contains(this.DefaultCompressionLevelForAgentsThatSupportFasterSmaller))
            {
                this.CompressionLevel = this.DefaultCompressionLevelForAgentsThatSupportFasterSmaller;
            }
            else
            {
                this.CompressionLevel = this.DefaultCompressionLevelForAgentsThatSupportPreviousValues;
            }

            Retention defaultRetention = this.GetDefaultRetention();
            this.RetentionName = defaultRetention.Name;
            this.RetentionPolicyId = defaultRetention.PolicyId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessingOptions" /> class.
        /// </summary>
        /// <param name="jobProcessing">Processing options to use</param>
        /// <param name="allowedCompressionLevels">Compression levels supported by the agent</param>
        /// <param name="allowedRetentions">Retention descriptions for this agent</param>
        /// <remarks>This constructor provides an abstraction from the SOAP object structure.</remarks>
        internal ProcessingOptions(SOAP.JobProcessing jobProcessing, ReadOnlyCollection<CompressionLevel> allowedCompressionLevels, RetentionList allowedRetentions)
        {
            if (jobProcessing == null)
            {
                throw new ArgumentNullException("jobProcessing");
            }

            this.jobProcessing = jobProcessing;
            // Same guard as the configuration constructor, needed for the GetDefaultRetention
            // fallback below.
            if (allowedRetentions == null || allowedRetentions.Count == 0)
            {
                throw new RetentionBusinessException(RetentionBusinessException.ReasonType.RetentionlistCannotBeNullOrEmpty);
            }

            this.AllowedRetentions = allowedRetentions;

            // The deferral window and the quick-scan flag are taken from the job as they are, with
            // no defaulting.
            this.Deferring = new Deferring(jobProcessing.deferAfter);
            this.EnableQuickFileScanning = jobProcessing.quickFileScan;

            this.AllowedCompressionLevels = allowedCompressionLevels;
            // Three-step choice: the job's own level if the agent allows it, else Smaller, else
            // Maximum (the base defaults). For example, a job whose level the agent doesn't list,
            // with Smaller allowed, ends up at Smaller.
            CompressionLevel jobCompressionLevel = new CompressionLevel(jobProcessing.compressionLevel);
            if (this.AllowedCompressionLevels.Contains(jobCompressionLevel))
            {
                this.CompressionLevel = jobCompressionLevel;
            }
            else if (this.AllowedCompressionLevels.Contains(this.DefaultCompressionLevelForAgentsThatSupportFasterSmaller))
            {
                this.CompressionLevel = this.DefaultCompressionLevelForAgentsThatSupportFasterSmaller;
            }
            else
            {
                this.CompressionLevel = this.DefaultCompressionLevelForAgentsThatSupportPreviousValues;
            }

            // If the retention list reports that it contains the job's retentionId, the job's name
            // and policy id are kept together. Otherwise both are replaced by the default
            // retention, so a retention the list doesn't hold isn't kept.
            if (allowedRetentions.Contains(jobProcessing.retentionId))
            {
                this.RetentionName = jobProcessing.retentionId;
                this.RetentionPolicyId = jobProcessing.RetentionPolicyId;
            }
            else
            {
                Retention defaultRetention = this.GetDefaultRetention();
                this.RetentionName = defaultRetention.Name;
                this.RetentionPolicyId = defaultRetention.PolicyId;
            }

            // With the incoming object kept as the template, ToSoapObject carries through every
            // job field this class doesn't overwrite.
            this.soapObject = jobProcessing;
        }

        /// <summary>
        /// Overridable compression defaults, used by the constructors and by
        /// SetDefaultOptionsOnSoapObject; the base class returns Maximum here and Smaller below.
        /// </summary>
        protected virtual CompressionLevel DefaultCompressionLevelForAgentsThatSupportPreviousValues
        {
            get
            {
                return CompressionLevel.Maximum;
            }
        }

        protected virtual CompressionLevel DefaultCompressionLevelForAgentsThatSupportFasterSmaller
        {
            get
            {
                return CompressionLevel.Smaller;
            }
        }

        /// <summary>
        /// Gets the deferring options
        /// </summary>
        public Deferring Deferring { get; private set; }

        /// <inheritdoc />
        public bool EnableQuickFileScanning { get; protected set; }

        /// <inheritdoc />
        public ICollection<CompressionLevel> AllowedCompressionLevels { get; private set; }

        /// <inheritdoc />
        public CompressionLevel CompressionLevel { get; set; }

        /// <inheritdoc />
        public IEnumerable<Retention> AllowedRetentions { get; private set; }

        /// <inheritdoc />
        public string RetentionName { get; set; }

        /// <inheritdoc />
        public Guid RetentionPolicyId { get; set; }
        
        /// <summary>
        /// Raises a property-changed notification only when != reports a different value, so
        /// setting the same vault again raises nothing.
        /// </summary>
        public VaultReference VaultReference
        {
            get { return this.vaultReference; }
            set
            {
                if (this.vaultReference != value)
                {
                    this.vaultReference = value;
                    this.NotifyPropertyChanged("VaultReference");
                }
            }
        }
                                              
        /// <summary>
        /// Returns job processing options as SOAP object
        /// </summary>
        /// <returns>SOAP object for job processing options</returns>
        public virtual SOAP.JobProcessing ToSoapObject()
        {
            // Starts from Cloner.Clone of soapObject, so any field not assigned below (for example
            // backupOpenFiles or createLocalCatalog) keeps whatever the template holds.
            SOAP.JobProcessing jobProcessing = TalviVel.Shared.Cloner.Clone(this.soapObject);
            jobProcessing.deferAfter = this.Deferring.BackupTimeWindowMinutes;
            jobProcessing.quickFileScan = this.EnableQuickFileScanning;
            // The policy id stands in for the name only when the name is null or empty.
            // RetentionName "" with a non-empty RetentionPolicyId sends the Guid's string as
            // retentionId, while RetentionName "Weekly" sends "Weekly" whatever the id is.
            if (string.IsNullOrEmpty(this.RetentionName) && this.RetentionPolicyId != Guid.Empty)
            {
                jobProcessing.retentionId = this.RetentionPolicyId.ToString();
            }
            else
            {
                jobProcessing.retentionId = this.RetentionName;
            }

            jobProcessing.RetentionPolicyId = this.RetentionPolicyId;
            jobProcessing.compressionLevel = this.CompressionLevel.OriginalValue;

            return jobProcessing;
        }

        /// <summary>
        /// Sets defaults for soap object.
        /// Defaults for jobProcessing are set in accordance with the VPS Agent API user guide.
        /// </summary>
        internal void SetDefaultOptionsOnSoapObject()
        {
            // Needs configuration, so it only works after a configuration-based constructor.
            // ToSoapObject overwrites the retentionId, RetentionPolicyId, compressionLevel and
            // deferAfter set here; the other values survive into every SOAP output.
            this.soapObject.backupOpenFiles = true;
            // Stores the enum member name for the smaller-output default's EnumerationValue,
            // whereas ToSoapObject later writes OriginalValue.
            this.soapObject.compressionLevel = ((TalviVel.Shared.Constants.CompressionLevelType)this.DefaultCompressionLevelForAgentsThatSupportFasterSmaller.EnumerationValue).ToString();
            this.soapObject.createLocalCatalog = true;
            // In minutes, the unit of Deferring.BackupTimeWindowMinutes that ToSoapObject writes
            // here, so 480 is eight hours.
            this.soapObject.deferAfter = 480;
            this.soapObject.deltaProcessing = true;
            this.soapObject.destination = null;
            this.soapObject.disablePrescan = false;
            // The name of whichever NameEncodingType member has the value 0.
            this.soapObject.nameEncoding = ((TalviVel.Shared.Constants.NameEncodingType)0).ToString();
            // Takes the first configured retention, which can differ from the one
            // GetDefaultRetention picks for RetentionName; ToSoapObject replaces it with the
            // property values.
            this.soapObject.retentionId = this.configuration.Retentions[0].Name;
            this.soapObject.RetentionPolicyId = this.configuration.Retentions[0].PolicyId;
        }

        private Retention GetDefaultRetention()
        {
            // Fallback chain by exact, case-sensitive name: Daily, then Weekly, then Monthly, then
            // the first entry. For example, a list of Monthly and Custom gives Monthly, and a list
            // holding only Custom gives Custom. First() throws InvalidOperationException on an
            // empty sequence, which the list-checking constructors rule out.
            Retention retention = this.AllowedRetentions.FirstOrDefault(r => r.Name == DailyRetentionName);

            if (retention == null)
            {
                retention = this.AllowedRetentions.FirstOrDefault(r => r.Name == WeeklyRetentionName)
                           ?? this.AllowedRetentions.FirstOrDefault(r => r.Name == MonthlyRetentionName)
                           ?? this.AllowedRetentions.First();
            }

            return retention;
        }

        /// <summary>
        /// The retention name for daily backups as recognized by VPS
        /// </summary>
        public static readonly string DailyRetentionName = "Daily";

        /// <summary>
        /// The retention name for weekly backups as recognized by VPS
        /// </summary>
        public static readonly string WeeklyRetentionName = "Weekly";

        /// <summary>
        /// The retention name for monthly backups as recognized by VPS
        /// </summary>
        public static readonly string MonthlyRetentionName = "Monthly";
    }
}
