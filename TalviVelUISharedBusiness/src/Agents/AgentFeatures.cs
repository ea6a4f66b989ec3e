/*
 * Reports which optional capabilities an agent has, mostly by asking the agent for named feature
 * options and caching the answers. Most feature properties read their option once through
 * GetBooleanFeatureOption. That call goes through GetFeatureOptions to the IAgentInternal given to
 * the constructor, parses the first returned value as a Boolean and stores it in a nullable field,
 * where null means not asked yet. A few properties skip the option lookup and decide from the
 * agent's SystemInfo or from flags on IAgentInternal instead; these are worked out again on every
 * read. The encryption and compression lists are built once into read-only collections. Failed
 * Boolean lookups and missing list options are raised as AgentFeaturesBusinessException.
 */
using System;
using System.Collections.Generic;
using TalviVel.Shared;
using TalviVel.UI.Shared.Business.Jobs.Encryption;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.Shared.Constants;
using System.Collections.ObjectModel;
using EncryptionType = TalviVel.UI.Shared.Business.Jobs.Encryption.EncryptionType;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// Keeps one cache field per feature, so each instance holds the answers of a single agent; the
    /// virtual members let a subclass answer some features without going to the agent.
    /// </summary>
    [Serializable]
    public class AgentFeatures: BusinessObject, IAgentFeatures
    {
        /// <summary>
        /// Supplies feature options, SystemInfo and capability flags; set by the internal
        /// constructor and left null by the protected one.
        /// </summary>
        private readonly IAgentInternal agentInternal;

        /// <summary>
        /// Each nullable field below caches one feature answer, and null means the agent has not
        /// been asked yet. Once a lookup with a false default has run, the field is never null
        /// again and the agent is not asked a second time.
        /// </summary>
        private bool? supportsCrossUncJobSearch;
        private bool? supportsSqlServerAwarenessDbRestore;
        /// <summary>
        /// Null until SupportedEncryptionMethods first builds it; an empty collection counts as
        /// built and is kept.
        /// </summary>
        private ReadOnlyCollection<EncryptionType> supportedEncryptionMethods;
        private ReadOnlyCollection<CompressionLevel> supportedCompressionLevels;
        private bool? supportsWin2KSystemState;
        private bool? supportsEnhancedSmtp;
        private bool? supportsRestoreCatalogWithPassword;
        private bool? supportsBrowseAlternateSafesetLocation;
        private bool? supportsLogFiltering;
        private bool? supportsRandomRestore;
        private bool? supportsApplicationAwareness;
        private bool? supportsVMGranularRestore;
        private bool? supportsHyperVGranularRestore;
        private bool? supportsHyperVRapidVmRestore;
        private bool? supportsHyperVAppAwareBackup;
        private bool? supportIntegratedVCenterManagement;
        private bool? supportSQLVSSGranularRestore;
        private bool? supportsSQLDatabaseWildcardsSelection;
        /// <summary>
        /// Unlike the other flags, this field can still be null after a lookup, because its lookup
        /// uses null as the default; see SupportsAgentAssistant.
        /// </summary>
        private bool? supportsAgentAssistant;
        /// <summary>
        /// Also null when the agent reports no time zone, and in that case the lookup runs again on
        /// the next read.
        /// </summary>
        private TimeZoneInfo timeZoneInfo;
        private bool? supportsLinuxBareMetalRestore;
        private bool? supportConsistentSignatures;
        private bool? supportsSqlServerAwareness;
        private bool? supportFasterSmallerCompressionLevelsOnly;
        private bool? supportsAutoUpgrade;
        private bool? supportsUsePortalVaultSettings;
        private bool? supportsOracleArchiveLogs;
        private bool? supportsJobRetry;
        private bool? supportsExposeLogOptions;
        private bool? supportsVmwareAppAwareBackup;
        private bool? supportsVmwareRapidVMRecovery;
        private bool? supportsbackupEntireMachine;
        private bool? supportsDefaultEncryptionPassword;
        private bool? supportsSimplifiedScheduler;
        private bool? supportsRansomwareDetection;
        private bool? supportsVmBackupVerification;

        /// <summary>
        /// Only stores the agent. No feature is read until a property is first used, so building
        /// this object sends no query to the agent.
        /// </summary>
        internal AgentFeatures(IAgentInternal agentInternal)
        {
            this.agentInternal = agentInternal;
        }

        /// <summary>
        /// Leaves agentInternal null. A subclass can override the virtual members, including
        /// GetFeatureOptions(string), to answer without an agent.
        /// </summary>
        protected AgentFeatures()
        {
        }

        /// <summary>
        /// Built on first read from getSupportedEncryptionMethods and then reused. If that call
        /// throws, the field stays null and the next read tries again.
        /// </summary>
        public virtual ReadOnlyCollection<EncryptionType> SupportedEncryptionMethods
        {
            get
            {
                if (supportedEncryptionMethods == null)
                {
                    supportedEncryptionMethods = new ReadOnlyCollection<EncryptionType>(getSupportedEncryptionMethods());
                }

                return supportedEncryptionMethods;
            }
        }
        /// <summary>
        /// Built on first read and then reused. When SupportFasterSmallerCompressionLevelsOnly is
        /// true, the list is fixed and the COMPRESSION_TYPE option is never read; a throw leaves
        /// the field null, so the next read retries.
        /// </summary>
        public virtual ReadOnlyCollection<CompressionLevel> SupportedCompressionLevels
        {
            get
            {
                if(supportedCompressionLevels == null)
                {
                    supportedCompressionLevels = new ReadOnlyCollection<CompressionLevel>(getSupportedCompressionLevels());
                }

                return supportedCompressionLevels;
            }
        }

        internal bool SupportsWin2KSystemState
        {
            get
            {
                if(supportsWin2KSystemState == null)
                {
                    // If the agent sends no value, the answer is false. SupportsSystemState reads
                    // this only for Windows 2000 agents.
                    supportsWin2KSystemState = GetBooleanFeatureOption(FeatureType.SYSTEM_STATE_ON_WIN_2000, false);
                }

                // Value cannot throw here, because the false default means the lookup never
                // returns null.
                return supportsWin2KSystemState.Value;
            }
        }

        /// <summary>
        /// First read asks the agent for SUPPORT_ENHANCED_SMTP and an absent option counts as
        /// false. The cast below cannot fail, since the default is never null; the properties that
        /// follow use the same pattern.
        /// </summary>
        public bool SupportsEnhancedSmtp
        {
            get
            {
                if (supportsEnhancedSmtp == null)
                {
                    supportsEnhancedSmtp = GetBooleanFeatureOption(FeatureType.SUPPORT_ENHANCED_SMTP, false);
                }

                return (bool) supportsEnhancedSmtp;
            }
        }

        public bool SupportsRestoreCatalogWithPassword
        {
            get
            {
                if (supportsRestoreCatalogWithPassword == null)
                {
                    supportsRestoreCatalogWithPassword =
                        GetBooleanFeatureOption(FeatureType.CATALOG_PASSWORD_SUPPORT, false);
                }

                return (bool)supportsRestoreCatalogWithPassword;
            }
        }

        /// <summary>
        /// Reads the BROWSE_ALTERNATESET_SUPPORT option, cached in
        /// supportsBrowseAlternateSafesetLocation.
        /// </summary>
        public bool SupportsBrowseAlternateSafestLocation
        {
            get
            {
                if (supportsBrowseAlternateSafesetLocation == null)
                {
                    supportsBrowseAlternateSafesetLocation =
                        GetBooleanFeatureOption(FeatureType.BROWSE_ALTERNATESET_SUPPORT, false);
                }

                return (bool)supportsBrowseAlternateSafesetLocation;
            }
        }

        /// <summary>
        /// Virtual like several of these properties, so a subclass can answer without the agent;
        /// the base reads SUPPORT_LOG_FILTERING once.
        /// </summary>
        public virtual bool SupportsLogFiltering
        {
            get
            {
                if (supportsLogFiltering == null)
                {
                    supportsLogFiltering = GetBooleanFeatureOption(FeatureType.SUPPORT_LOG_FILTERING, false);
                }

                return (bool)supportsLogFiltering;
            }
        }

        public virtual bool SupportsRandomRestore
        {
            get
            {
                if (supportsRandomRestore == null)
                {
                    supportsRandomRestore = GetBooleanFeatureOption(FeatureType.SUPPORT_RANDOM_ACCESS_RESTORE, false);
                }

                return (bool)supportsRandomRestore;
            }
        }

        /// <summary>
        /// Backed by the SUPPORT_APPLICATION_AWARENESS option and the supportsApplicationAwareness
        /// field. These are separate from the SupportsApplicationAwareness property further down,
        /// which reads SQL Server awareness instead.
        /// </summary>
        public virtual bool SupportsVMApplicationAwareness
        {
            get
            {
                if (supportsApplicationAwareness == null)
                {
                    supportsApplicationAwareness = GetBooleanFeatureOption(FeatureType.SUPPORT_APPLICATION_AWARENESS, false);
                }

                return (bool)supportsApplicationAwareness;
            }
        }

        /// <summary>
        /// Reads SUPPORT_GRANULAR_FILE_RESTORE; the Hyper-V variant below has its own option and
        /// cache field.
        /// </summary>
        public virtual bool SupportsVMGranularRestore
        {
            get
            {
                if (supportsVMGranularRestore == null)
                {
                    supportsVMGranularRestore = GetBooleanFeatureOption(FeatureType.SUPPORT_GRANULAR_FILE_RESTORE, false);
                }

                return (bool)supportsVMGranularRestore;
            }
        }

        public virtual bool SupportsHyperVGranularRestore
        {
            get
            {
                if(supportsHyperVGranularRestore == null)
                {
                    supportsHyperVGranularRestore = GetBooleanFeatureOption(FeatureType.SUPPORT_HYPERV_GRANULAR_FILE_RESTORE, false);
                }

                return (bool)supportsHyperVGranularRestore;
            }
        }

        public virtual bool SupportsHyperVRapidVmRestore
        {
            get
            {
                if(supportsHyperVRapidVmRestore == null)
                {
                    supportsHyperVRapidVmRestore = GetBooleanFeatureOption(FeatureType.SUPPORT_HYPERV_RAPID_RESTORE, false);
                }

                return (bool)supportsHyperVRapidVmRestore;
            }
        }

        public bool SupportsHyperVAppAwareBackup
        {
            get
            {
                if (supportsHyperVAppAwareBackup == null)
                {
                    supportsHyperVAppAwareBackup = GetBooleanFeatureOption(FeatureType.SUPPORT_HYPERV_APP_AWARE, false);
                }

                return (bool)supportsHyperVAppAwareBackup;
            }
        }

        /// <summary>
        /// The answer comes from the IMAGE_SUPPORT_VCENTER option.
        /// </summary>
        public virtual bool SupportIntegratedVCenterManagement
        {
            get
            {
                if (supportIntegratedVCenterManagement == null)
                {
                    supportIntegratedVCenterManagement = GetBooleanFeatureOption(FeatureType.IMAGE_SUPPORT_VCENTER, false);
                }

                return (bool)supportIntegratedVCenterManagement;
            }
        }

        public virtual bool SupportSQLVSSGranularRestore
        {
            get
            {
                if (supportSQLVSSGranularRestore == null)
                {
                    supportSQLVSSGranularRestore = GetBooleanFeatureOption(FeatureType.SUPPORT_SQL_VSS_GRANULAR_FILE_RESTORE, false);
                }

                return (bool)supportSQLVSSGranularRestore;
            }
        }

        /// <summary>
        /// Reads the SUPPORT_DATABASE_WILDCARD_SEARCH option.
        /// </summary>
        public virtual bool SupportsSQLDatabaseWildcardsSelection
        {
            get
            {
                if (supportsSQLDatabaseWildcardsSelection == null)
                {
                    supportsSQLDatabaseWildcardsSelection = GetBooleanFeatureOption(FeatureType.SUPPORT_DATABASE_WILDCARD_SEARCH, false);
                }

                return (bool)supportsSQLDatabaseWildcardsSelection;
            }
        }

        /// <summary>
        /// Defaults to supported: the lookup passes null as the default, so an agent that does not
        /// report SUPPORT_AGENT_ASSISTANT yields true. Null is also what marks the cache as empty,
        /// so that case is not kept and every read asks the agent again; only an explicit true or
        /// false is cached.
        /// </summary>
        public virtual bool SupportsAgentAssistant
        {
            get
            {
                if (supportsAgentAssistant == null)
                {
                    supportsAgentAssistant = GetBooleanFeatureOption(FeatureType.SUPPORT_AGENT_ASSISTANT, null);
                }

                return supportsAgentAssistant == null || (bool)supportsAgentAssistant;
            }
        }

        /// <summary>
        /// Only a non-null zone is cached; see the timeZoneInfo field.
        /// </summary>
        public virtual TimeZoneInfo TimeZoneInfo
        {
            get
            {
                if (timeZoneInfo == null)
                {
                    timeZoneInfo = GetTimeZoneInfo();
                }

                return timeZoneInfo;
            }
           
        }

        /// <summary>
        /// Uses only the first MACHINE_TIMEZONE value and passes it to AgentTimeZone.FromString; a
        /// null or empty option array gives null. Exceptions here are not wrapped in
        /// AgentFeaturesBusinessException, unlike the Boolean lookups.
        /// </summary>
        internal TimeZoneInfo GetTimeZoneInfo()
        {
            string[] timeZoneInfoOptions = GetFeatureOptions(FeatureType.MACHINE_TIMEZONE);

            if (timeZoneInfoOptions != null && timeZoneInfoOptions.Length > 0)
            {
                return AgentTimeZone.FromString(timeZoneInfoOptions[0]);
            }

            return null;
        }

        /// <summary>
        /// Every option lookup in this class ends here, including the FeatureType overload, so
        /// overriding this one method redirects them all away from agentInternal.
        /// </summary>
        internal virtual string[] GetFeatureOptions(string featureOption)
        {
            return agentInternal.GetFeatureOptions(featureOption);
        }

        /// <summary>
        /// Passes the text of featureOption.ToString() as the option name. The string overload is
        /// called directly where a name is given as a literal, as in
        /// SupportsSqlServerAwarenessDbRestore.
        /// </summary>
        internal virtual string[] GetFeatureOptions(FeatureType featureOption)
        {
            return GetFeatureOptions(featureOption.ToString());
        }

        /// <summary>
        /// Parses only the first returned value with Boolean.Parse, which accepts true or false in
        /// any letter case, and ignores the rest. A null or empty result gives valueIfNotFound. For
        /// example, ["true","false"] gives true, [] with the default false gives false, and ["yes"]
        /// makes Boolean.Parse throw FormatException, which the second catch wraps.
        /// </summary>
        internal bool? GetBooleanFeatureOption(string featureOption, bool? valueIfNotFound = false)
        {
            string[] featureValues;

            try
            {
                featureValues = GetFeatureOptions(featureOption);
                if (featureValues != null && featureValues.Length > 0)
                {
                    return Boolean.Parse(featureValues[0]);
                }
                else
                {
                    return valueIfNotFound;
                }
            }
            catch (BamsException exception)
            {
                // Failures raised as BamsException get their own reason,
                // CannotLoadTheFeatureFromAgent, so callers can tell them apart from parse or
                // other local errors.
                throw new AgentFeaturesBusinessException(
                    AgentFeaturesBusinessException.ReasonType.CannotLoadTheFeatureFromAgent,
                    exception);
            }
            catch (Exception exception)
            {
                // Any other exception, including a FormatException from Boolean.Parse, is reported
                // as CannotLoadTheFeature, with the original kept as the inner exception.
                throw new AgentFeaturesBusinessException(
                    AgentFeaturesBusinessException.ReasonType.CannotLoadTheFeature,
                    exception);
            }
        }

        /// <summary>
        /// Same lookup keyed by featureOption.ToString(); the default stays false unless a caller
        /// passes another value.
        /// </summary>
        internal bool? GetBooleanFeatureOption(FeatureType featureOption, bool? valueIfNotFound = false)
        {
            return GetBooleanFeatureOption(featureOption.ToString(), valueIfNotFound);
        }

        private List<EncryptionType> getSupportedEncryptionMethods()
        {
            var encryptionTypes = new List<EncryptionType>();

            string[] encryptionOptions = GetFeatureOptions(FeatureType.FILE_ENCRYPTION);

            // A null array means the agent gave no FILE_ENCRYPTION answer and raises
            // EncryptionMethodsNotLoaded; an empty array instead yields an empty list.
            if (encryptionOptions == null)
            {
                throw new AgentFeaturesBusinessException(AgentFeaturesBusinessException.ReasonType.EncryptionMethodsNotLoaded);
            }

            // Keeps only entries whose text equals the AES256 constant's ToString(), in the
            // agent's order. Every other reported method is dropped, so two entries of which only
            // one matches give a one-element list.
            foreach (string encryptionOption in encryptionOptions)
            {
                if (encryptionOption == TalviVel.Shared.Constants.EncryptionType.AES256.ToString())
                {
                    encryptionTypes.Add(new EncryptionType(encryptionOption));
                }
            }

            return encryptionTypes;
        }


        private List<CompressionLevel> getSupportedCompressionLevels()
        {
            var compressionLevels = new List<CompressionLevel>();

            // Reading this flag may itself query the agent on first use and throw
            // AgentFeaturesBusinessException.
            if (SupportFasterSmallerCompressionLevelsOnly)
            { 
                // Fixed order, Faster then Smaller, whatever COMPRESSION_TYPE would report.
                compressionLevels.AddRange(new List<CompressionLevel>{CompressionLevel.Faster, CompressionLevel.Smaller});
            }
            else
            {
                string[] compressionLevelOptions = GetFeatureOptions(FeatureType.COMPRESSION_TYPE);
                    
                // As with encryption, a null array raises an exception while an empty one yields
                // an empty list.
                if(compressionLevelOptions == null)
                {
                    throw new AgentFeaturesBusinessException(AgentFeaturesBusinessException.ReasonType.CompressionLevelsNotLoaded);
                }

                // Every reported string becomes a CompressionLevel in the agent's order, with no
                // filtering or removal of duplicates, unlike the encryption list.
                foreach(string compressionLevelOption in compressionLevelOptions)
                {
                    compressionLevels.Add(new CompressionLevel(compressionLevelOption));
                }
            }

            return compressionLevels;
        }

        /// <summary>
        /// Decided from the OS type alone, not from an agent option, and worked out again on each
        /// read.
        /// </summary>
        public bool SupportsSystemStateSystemFiles
        {
            get
            {
                return agentInternal.SystemInfo.OSType.IsPreVistaWindows();
            }
        }

        public bool SupportsSystemState
        {
            // The checks run cheapest first. The agent is asked about the Windows 2000
            // system-state option only when the agent is a Windows 2000 one that is not a virtual
            // server.
            get
            {
                if (agentInternal.SystemInfo.OsSuperType != SystemInfo.SuperType.WINDOWS)
                {
                    return false;
                }

                if (agentInternal.SystemInfo.AgentType.Equals(AgentType.VirtualServer))
                {
                    return false;
                }

                // On Windows 2000, system state is offered only if the agent reports the option.
                // Every other Windows version passes.
                if (agentInternal.SystemInfo.OSType.Equals(OperatingSystemType.Windows2000) && !SupportsWin2KSystemState)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Makes the same Windows and non-virtual-server checks as SupportsSystemState but without
        /// the Windows 2000 option, so a Windows 2000 agent passes here even when
        /// SupportsSystemState is false. Nothing is cached.
        /// </summary>
        public bool SupportsBareMetalRestore
        {
            get
            {
                if (agentInternal.SystemInfo.OsSuperType != SystemInfo.SuperType.WINDOWS)
                {
                    return false;
                }

                if (agentInternal.SystemInfo.AgentType.Equals(AgentType.VirtualServer))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Unlike SupportsBareMetalRestore, this one asks the agent for SUPPORT_LINUX_BMR and does
        /// not look at the OS type.
        /// </summary>
        public bool SupportsLinuxBareMetalRestore
        {
            get
            {
                if (supportsLinuxBareMetalRestore == null)
                {
                    supportsLinuxBareMetalRestore = GetBooleanFeatureOption(FeatureType.SUPPORT_LINUX_BMR, false);
                }

                return (bool)supportsLinuxBareMetalRestore;
            }
        }

        /// <summary>
        /// Passes the IAgentInternal flag through with no cache, so each read shows what the agent
        /// object reports at that moment.
        /// </summary>
        public virtual bool SupportsEmailConfigurationTest
        {
            get
            {
                return agentInternal.CanTestEmailConfiguration;
            }
        }

        /// <summary>
        /// Also a direct pass-through with no cache.
        /// </summary>
        public bool SupportsLogFilePathRetrieval
        {
            get
            {
                return agentInternal.CanRetrievePathForLogFile;
            }
        }

        public bool SupportConsistentSignatures
        {
            get
            {
                if (supportConsistentSignatures == null)
                {
                    supportConsistentSignatures = GetBooleanFeatureOption(FeatureType.SUPPORT_CONSISTENT_SIGNATURES, false);
                }

                return (bool)supportConsistentSignatures;
            }
        }

        /// <summary>
        /// Shares the SQL Server awareness option and cache with SupportsSQLServerAwareness. It
        /// does not read SUPPORT_APPLICATION_AWARENESS, which backs SupportsVMApplicationAwareness.
        /// </summary>
        public bool SupportsApplicationAwareness
        {
            get
            {
                return SupportsSQLServerAwareness;
            }
        }

        public bool SupportsSQLServerAwareness
        {
            get
            {
                if (supportsSqlServerAwareness == null)
                {
                    supportsSqlServerAwareness = GetBooleanFeatureOption(FeatureType.SUPPORT_SQL_SERVER_AWARENESS, false);
                }

                return (bool)supportsSqlServerAwareness;
            }
        }

        /// <summary>
        /// Also read by getSupportedCompressionLevels, so its first read may happen while
        /// SupportedCompressionLevels is being built.
        /// </summary>
        public bool SupportFasterSmallerCompressionLevelsOnly
        {
            get
            {
                if (supportFasterSmallerCompressionLevelsOnly == null)
                {
                    supportFasterSmallerCompressionLevelsOnly = GetBooleanFeatureOption(FeatureType.SUPPORT_FASTER_SMALLER_ONLY, false);
                }

                return (bool)supportFasterSmallerCompressionLevelsOnly;
            }
        }

        public bool SupportsCrossUncJobsSearch
        {
            get
            {
                if (supportsCrossUncJobSearch == null)
                {
                    supportsCrossUncJobSearch = GetBooleanFeatureOption(FeatureType.SUPPORT_CROSS_UNC_JOB_SEARCH, false);
                }

                return (bool)supportsCrossUncJobSearch;
            }
        }

        /// <summary>
        /// Asks for its option by a literal name through the string overload rather than through a
        /// FeatureType member.
        /// </summary>
        public bool SupportsSqlServerAwarenessDbRestore
        {
            get
            {
                if (supportsSqlServerAwarenessDbRestore == null)
                {
                    supportsSqlServerAwarenessDbRestore =
                        GetBooleanFeatureOption("IMAGE_SUPPORT_SQL_SERVER_AWARENESS_RESTORE", false);
                }

                return (bool)supportsSqlServerAwarenessDbRestore;
            }
        }

        public bool SupportsAutoUpgrade
        {
            get
            {
                if (supportsAutoUpgrade == null)
                {
                    supportsAutoUpgrade = GetBooleanFeatureOption(FeatureType.SUPPORT_AUTO_UPGRADE, false);
                }

                return (bool)supportsAutoUpgrade;
            }
        }

        public bool SupportsUsePortalVaultSettings
        {
            get
            {
                if (supportsUsePortalVaultSettings == null)
                {
                    supportsUsePortalVaultSettings = GetBooleanFeatureOption(FeatureType.SUPPORT_USE_PORTAL_VALUT_SETTINGS, false);
                }

                return (bool)supportsUsePortalVaultSettings;
            }
        }

        public bool SupportsOracleArchiveLogs
        {
            get
            {
                if (supportsOracleArchiveLogs == null)
                {
                    supportsOracleArchiveLogs = GetBooleanFeatureOption(FeatureType.SUPPORT_ORACLE_ARCHIVE_LOGS, false);
                }

                return (bool)supportsOracleArchiveLogs;
            }
        }

        /// <summary>
        /// Virtual, so a subclass may answer without consulting IMAGE_SUPPORT_JOB_RETRY.
        /// </summary>
        public virtual bool SupportsJobRetry
        {
            get
            {
                if (supportsJobRetry == null)
                {
                    supportsJobRetry = GetBooleanFeatureOption(FeatureType.IMAGE_SUPPORT_JOB_RETRY, false);
                }

                return (bool)supportsJobRetry;
            }
        }

        public bool SupportsExposeLogOptions
        {
            get
            {
                if (supportsExposeLogOptions == null)
                {
                    supportsExposeLogOptions = GetBooleanFeatureOption(FeatureType.SUPPORT_EXPOSE_LOG_OPTIONS, false);
                }

                return (bool)supportsExposeLogOptions;
            }
        }

        public bool SupportsVmwareAppAwareBackup
        {
            get
            {
                if (supportsVmwareAppAwareBackup == null)
                {
                    supportsVmwareAppAwareBackup = GetBooleanFeatureOption(FeatureType.SUPPORT_VMWARE_APP_AWARE, false);
                }

                return (bool)supportsVmwareAppAwareBackup;
            }
        }

        public bool SupportsVmwareRapidVMRecovery
        {
            get
            {
                if (supportsVmwareRapidVMRecovery == null)
                {
                    supportsVmwareRapidVMRecovery = GetBooleanFeatureOption(FeatureType.SUPPORT_VMWARE_RAPID_RESTORE, false);
                }

                return (bool)supportsVmwareRapidVMRecovery;
            }
        }

        /// <summary>
        /// Cached in supportsbackupEntireMachine; an agent that does not report
        /// SUPPORT_BACKUP_ENTIRE_MACHINE counts as unsupported.
        /// </summary>
        public bool SupportsBackupEntireMachine
        {
            get
            {
                if (supportsbackupEntireMachine == null)
                {
                    supportsbackupEntireMachine = GetBooleanFeatureOption(FeatureType.SUPPORT_BACKUP_ENTIRE_MACHINE, false);
                }

                return (bool)supportsbackupEntireMachine;
            }
        }
        public bool SupportsDefaultEncryptionPassword
        {
            get
            {
                if (supportsDefaultEncryptionPassword == null)
                {
                    supportsDefaultEncryptionPassword = GetBooleanFeatureOption(FeatureType.SUPPORT_DEFAULT_ENCRYPTION_PASSWORD, false);
                }

                return (bool)supportsDefaultEncryptionPassword;
            }
        }

        public bool SupportsSimplifiedScheduler
        {
            get
            {
                if (supportsSimplifiedScheduler == null)
                {
                    supportsSimplifiedScheduler = GetBooleanFeatureOption(FeatureType.SUPPORT_SIMPLIFIED_SCHEDULER, false);
                }

                return (bool)supportsSimplifiedScheduler;
            }
        }

        /// <summary>
        /// Ransomware detection is answered by the SUPPORT_SNAPSHOT_ENCRYPTION_DETECTION option.
        /// </summary>
        public bool SupportsRansomwareDetection
        {
            get
            {
                if (supportsRansomwareDetection == null)
                {
                    supportsRansomwareDetection = GetBooleanFeatureOption(FeatureType.SUPPORT_SNAPSHOT_ENCRYPTION_DETECTION, false);
                }

                return (bool)supportsRansomwareDetection;
            }
        }

        /// <summary>
        /// VM backup verification reads SUPPORT_HYPERV_APP_PROTECTION_VERIFICATION. With the false
        /// default the field is non-null after the lookup, so the result depends only on its value.
        /// </summary>
        public bool SupportsVmBackupVerification
        {
            get
            {
                if (supportsVmBackupVerification == null)
                {
                    supportsVmBackupVerification = GetBooleanFeatureOption(FeatureType.SUPPORT_HYPERV_APP_PROTECTION_VERIFICATION, false);
                }
                return supportsVmBackupVerification != null && (bool)supportsVmBackupVerification;
            }
        }
    }
}
