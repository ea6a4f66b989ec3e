/*
 * Exposes an agent's feature set as read-only properties. There is one boolean per optional
 * capability, the supported encryption types and compression levels as read-only collections, and
 * the agent's time zone. Callers can read these to decide which options to offer before they call
 * the matching agent operation.
 */
using System;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Jobs.Encryption;
using TalviVel.UI.Shared.Business.Jobs.Processing;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IAgentFeatures
    {
        bool SupportsHyperVAppAwareBackup { get; }

        /// <summary>
        /// Both supported lists are ReadOnlyCollections, so callers cannot change them through this
        /// interface.
        /// </summary>
        ReadOnlyCollection<EncryptionType> SupportedEncryptionMethods { get; }

        ReadOnlyCollection<CompressionLevel> SupportedCompressionLevels { get; }

        bool SupportsEnhancedSmtp { get; }

        bool SupportsLogFiltering { get; }

        bool SupportsRandomRestore { get; }

        /// <summary>
        /// SupportsVMApplicationAwareness and SupportsHyperVRapidVmRestore are also declared
        /// directly on IAgent.
        /// </summary>
        bool SupportsVMApplicationAwareness { get; }

        bool SupportsVMGranularRestore { get; }

        bool SupportsHyperVGranularRestore { get; }

        bool SupportsHyperVRapidVmRestore { get; }

        bool SupportSQLVSSGranularRestore { get; }

        bool SupportsSQLDatabaseWildcardsSelection { get; }

        bool SupportsAgentAssistant { get; }

        /// <summary>
        /// TimeZoneInfo is the only member here that is neither a boolean nor a collection.
        /// </summary>
        TimeZoneInfo TimeZoneInfo { get; }

        bool SupportsSystemStateSystemFiles { get; }

        bool SupportsSystemState { get; }

        bool SupportsBareMetalRestore { get; }

        bool SupportsLinuxBareMetalRestore { get; }

        bool SupportsEmailConfigurationTest { get; }

        bool SupportsLogFilePathRetrieval { get; }

        bool SupportConsistentSignatures { get; }

        bool SupportsApplicationAwareness { get; }

        bool SupportsSQLServerAwareness { get; }

        bool SupportsRestoreCatalogWithPassword { get; }

        bool SupportsBrowseAlternateSafestLocation { get; }

        /// <summary>
        /// Sits beside SupportedCompressionLevels; both describe the compression choices.
        /// </summary>
        bool SupportFasterSmallerCompressionLevelsOnly { get; }

        bool SupportsSqlServerAwarenessDbRestore { get; }

        bool SupportsAutoUpgrade { get; }

        bool SupportsUsePortalVaultSettings { get; }

        bool SupportIntegratedVCenterManagement { get; }

        bool SupportsOracleArchiveLogs { get; }

        bool SupportsJobRetry { get; }

        bool SupportsExposeLogOptions { get; }

        bool SupportsVmwareAppAwareBackup { get; }

        bool SupportsVmwareRapidVMRecovery { get; }

        bool SupportsBackupEntireMachine { get; }

        bool SupportsDefaultEncryptionPassword { get; }

        bool SupportsSimplifiedScheduler { get; }

        bool SupportsRansomwareDetection { get; }

        bool SupportsVmBackupVerification { get; }
    }
}
