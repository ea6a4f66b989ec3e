/*
 * Models one agent retention rule (name, online days, online copies, archive days and policy) and
 * converts it between the agent SOAP RetentionSettings, the shared data DTO and an editable
 * object. Its setters raise property-change notifications only when a value really changes.
 * Validate collects every rule breach into a ValidationContext, and the parameterless overload
 * throws if any were found. ToSoapObject starts from a clone of the SOAP object the instance was
 * loaded from, so SOAP fields this class does not map keep their loaded values.
 */
using System;
using System.Text.RegularExpressions;
using TalviVel.Shared;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using SoapAgentApi = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    [Serializable]
    public class Retention : BusinessObject
    {
        /// <summary>
        /// These bounds are used by Validate. MinArchiveDays is also the archive default in
        /// CreateRetention.
        /// </summary>
        public const int MinOnlineDays = 0;
        public const int MaxOnlineDays = 9999;
        public const int MinOnlineCopies = 1;
        public const int MaxOnlineCopies = 9999;
        public const int MinArchiveDays = 365;
        public const int MaxArchiveDays = 9999;
        /// <summary>
        /// Accepts 1 to 30 letters, digits, underscores or hyphens. For example, "Daily_30"
        /// matches, while "my retention" fails on the space.
        /// </summary>
        public const string RetentionNameRegexString = "^[a-zA-Z0-9_-]{1,30}$";

        /// <summary>
        /// Set only by the SOAP constructor. When it is null, ToSoapObject builds a fresh
        /// RetentionSettings instead of cloning.
        /// </summary>
        private SoapAgentApi.RetentionSettings soapObject;
        private string agentRetentionId;
        private string name;
        private int onlineDays;
        private int onlineCopies;
        private int archiveDays;
        private Guid policyId;
        private Guid agentId;
        private DateTime createdOn;
        private DateTime lastUpdatedOn;

        /// <summary>
        /// Filled only from the DTO and written back by ToSharedDataDto. The SOAP paths ignore it.
        /// </summary>
        public int DefaultRetentionId { get; set; }
        public AgentRetentionType RetentionType { get; set; } = AgentRetentionType.Default;

        #region Constructors

        /// <summary>
        /// The SOAP constructor does not set agent id, timestamps, DefaultRetentionId or
        /// RetentionType, so these keep their defaults.
        /// </summary>
        internal Retention(SoapAgentApi.RetentionSettings retentionSettings)
        {
            if (retentionSettings == null)
            {
                throw new ArgumentNullException(nameof(retentionSettings));
            }

            this.soapObject = retentionSettings;
            this.name = retentionSettings.name;
            this.agentRetentionId = retentionSettings.id;
            this.PolicyId = retentionSettings.PolicyId;
            this.onlineDays = retentionSettings.onlineDays;
            this.onlineCopies = retentionSettings.onlineCopies;
            this.archiveDays = retentionSettings.archiveDays;
        }

        #endregion

        internal SoapAgentApi.RetentionSettings ToSoapObject()
        {
            SoapAgentApi.RetentionSettings temp;
            if (this.soapObject != null)
            {
                // Cloning keeps the stored SOAP object untouched while the copy is overwritten
                // below.
                temp = Cloner.Clone(this.soapObject);
            }
            else
            {
                temp = new SoapAgentApi.RetentionSettings();
            }

            // A SOAP object is never produced without a name; a null or empty name throws
            // AgentBusinessException.
            if (string.IsNullOrEmpty(this.name))
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.AgentRetentionNameMissing);
            }

            temp.id = this.agentRetentionId;
            temp.name = this.name;
            temp.PolicyId = this.PolicyId;
            temp.onlineDays = this.onlineDays;
            temp.onlineCopies = this.onlineCopies;
            temp.archiveDays = this.archiveDays;

            return temp;
        }

        public Retention()
        {
        }

        #region Constructors

        /// <summary>
        /// Fields are assigned directly, so no change notifications fire, except through
        /// RetentionTypeString.
        /// </summary>
        public Retention(AgentRetentionSettingsDto agentRetentionSettingsDto)
        {
            if (agentRetentionSettingsDto == null)
            {
                throw new ArgumentNullException(nameof(agentRetentionSettingsDto));
            }

            this.agentRetentionId = agentRetentionSettingsDto.agentRetentionId;
            this.policyId = agentRetentionSettingsDto.policyId;
            this.DefaultRetentionId = agentRetentionSettingsDto.defaultRetentionId;
            this.name = agentRetentionSettingsDto.name;
            this.onlineCopies = agentRetentionSettingsDto.onlineCopies;
            this.onlineDays = agentRetentionSettingsDto.onlineDays;
            this.archiveDays = agentRetentionSettingsDto.archiveDays;
            this.createdOn = agentRetentionSettingsDto.createdOn;
            this.lastUpdatedOn = agentRetentionSettingsDto.lastUpdatedOn;
            // Goes through the parsing setter. A null or unknown type string makes the constructor
            // throw AgentBusinessException.
            this.RetentionTypeString = agentRetentionSettingsDto.retentionType;
        }

        #endregion

        /// <summary>
        /// Copies only the default id, name, the three numbers and the upper-case type string. Id,
        /// policy and timestamps are not carried.
        /// </summary>
        public AgentRetentionSettingsDto ToSharedDataDto()
        {
            return new AgentRetentionSettingsDto
            {
                defaultRetentionId = this.DefaultRetentionId,
                archiveDays = this.ArchiveDays,
                name = this.Name,
                onlineCopies = this.OnlineCopies,
                onlineDays = this.OnlineDays,
                retentionType = this.RetentionTypeString
            };
        }

        #region Constructors & Factory

        /// <summary>
        /// Defaults are 1 online day, 1 copy and 365 archive days. The name stays empty, so
        /// validation fails until one is set. The id stays empty, so RetentionList.Add assigns the
        /// next free id.
        /// </summary>
        internal static Retention CreateRetention()
        {
            return new Retention
            {
                AgentRetentionId = "",
                Name = "",
                OnlineDays = 1,
                OnlineCopies = 1,
                ArchiveDays = MinArchiveDays,
                PolicyId = Guid.Empty
            };
        }

        #endregion

        #region Methods

        internal void Validate (ValidationContext context)
        {
            if (string.IsNullOrEmpty(this.Name))
            {
                // An empty name also fails the pattern below, so it yields two errors.
                context.AddValidationError(ValidationErrorReason.RetentionNameCannotBeEmpty, () => Name);
            }

            // Null is turned into an empty string before matching, because Regex.IsMatch throws on
            // null input.
            if (!Regex.IsMatch(this.Name ?? string.Empty, RetentionNameRegexString))
            {
                context.AddValidationError(ValidationErrorReason.RetentionNameDoesNotMatchPattern, () => Name);
            }

            // Inclusive range, so 0 and 9999 pass and 10000 fails.
            if (this.OnlineDays < MinOnlineDays || this.OnlineDays > MaxOnlineDays)
            {
                context.AddValidationError(ValidationErrorReason.RetentionOnlineDaysNumberInvalid, () => OnlineDays);
            }

            if (this.OnlineCopies < MinOnlineCopies || this.OnlineCopies > MaxOnlineCopies)
            {
                context.AddValidationError(ValidationErrorReason.RetentionOnlineCopiesNumberInvalid, () => OnlineCopies);
            }

            if (this.ArchiveDays != 0) // 0 can be used as a legacy way to indicate "infinity" for archive duration
            {
                // For example, 200 fails, 365 passes, and 0 skips the check entirely.
                if (this.ArchiveDays < MinArchiveDays || this.ArchiveDays > MaxArchiveDays)
                {
                    context.AddValidationError(ValidationErrorReason.RetentionArchiveDaysNumberInvalid, () => ArchiveDays);
                }
            }
        }

        /// <summary>
        /// Throws through ThrowIfErrors after gathering all errors, not just the first one.
        /// </summary>
        internal void Validate()
        {
            var context = new ValidationContext();
            this.Validate(context);
            context.ThrowIfErrors();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Each setter below compares the value first, so assigning the same value raises no
        /// notification.
        /// </summary>
        public string AgentRetentionId
        {
            get => this.agentRetentionId;
            set
            {
                if (this.agentRetentionId != value)
                {
                    this.agentRetentionId = value;
                    this.NotifyPropertyChanged("AgentRetentionId");
                }
            }
        }

        public string Name
        {
            get => this.name;
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    this.NotifyPropertyChanged("Name");
                }
            }
        }

        public int OnlineDays
        {
            get => this.onlineDays;
            set
            {
                if (this.onlineDays != value)
                {
                    this.onlineDays = value;
                    this.NotifyPropertyChanged("OnlineDays");
                }
            }
        }

        public int OnlineCopies
        {
            get => this.onlineCopies;
            set
            {
                if (this.onlineCopies != value)
                {
                    this.onlineCopies = value;
                    this.NotifyPropertyChanged("OnlineCopies");
                }
            }
        }

        public int ArchiveDays
        {
            get => this.archiveDays;
            set
            {
                if (this.archiveDays != value)
                {
                    this.archiveDays = value;
                    this.NotifyPropertyChanged("ArchiveDays");
                }
            }
        }

        public Guid AgentId
        {
            get => this.agentId;
            set
            {
                if (this.agentId != value)
                {
                    this.agentId = value;
                    this.NotifyPropertyChanged("AgentId");
                }
            }
        }

        public DateTime CreatedOn
        {
            get => this.createdOn;
            set
            {
                if (this.createdOn != value)
                {
                    this.createdOn = value;
                    this.NotifyPropertyChanged("CreatedOn");
                }
            }
        }

        public DateTime LastUpdatedOn
        {
            get => this.lastUpdatedOn;
            set
            {
                if (this.lastUpdatedOn != value)
                {
                    this.lastUpdatedOn = value;
                    this.NotifyPropertyChanged("LastUpdatedOn");
                }
            }
        }

        public Guid PolicyId
        {
            get => this.policyId;
            set
            {
                if (this.policyId != value)
                {
                    this.policyId = value;
                    this.NotifyPropertyChanged("PolicyId");
                }
            }
        }

        public string RetentionTypeString
        {
            // Gives back the enum member name in upper case, so Default becomes "DEFAULT".
            get => RetentionType.ToString().ToUpper();
            set
            {
                AgentRetentionType saveValue;
                // Parsing ignores case, so "default" and "DEFAULT" both map to Default.
                if (!AgentRetentionType.TryParse(value, true, out saveValue))
                {
                    throw new AgentBusinessException(AgentBusinessException.ReasonType.InvalidRetentionType);
                }

                if (RetentionType != saveValue)
                {
                    RetentionType = saveValue;
                    // The notification names RetentionType, the property that actually changed.
                    this.NotifyPropertyChanged(nameof(RetentionType));
                }
            }
        }

        #endregion
    }
}
