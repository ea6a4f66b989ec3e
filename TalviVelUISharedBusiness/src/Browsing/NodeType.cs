/*
 * Lists node kinds for browsing, numbered implicitly from Unknown = 0, which is also the value of
 * an unset field.
 */
namespace TalviVel.UI.Shared.Business.Browsing
{
    public enum NodeType
    {
        Unknown = 0,
        Device,
        File,
        Folder,
        SqlServer,
        SqlInstance,
        SqlDatabase,
        SqlDatabaseIncomplete,
        VM,
        VMServer,
        VMWithIndepentDisk,
        VMDKContainer,
        VMDK,
        VMIncomplete,
        VMTemplate,
        Alternate,
        Wait,
        /// <summary>
        /// More is 17 here but 9 in IconType, so casting between the two enums gives a different
        /// member.
        /// </summary>
        More,
        /// <summary>
        /// SystemState and the SystemState_ members that follow it run from 18 to 32. The
        /// SystemState_ members at the end of the list are 56 to 58, so a numeric range of 18 to 32
        /// does not include them.
        /// </summary>
        SystemState,
        SystemState_Rsm,
        SystemState_TerminalServices,
        SystemState_EventLogs,
        SystemState_BootFiles,
        SystemState_Certificate,
        SystemState_Registry,
        SystemState_Cluster,
        SystemState_IISMetabase,
        SystemState_ComPlus,
        SystemState_PerformanceCounters,
        SystemState_NetWareNds,
        SystemState_ActiveDirectory,
        SystemState_SystemVolume,
        SystemState_SystemFiles,
        /// <summary>
        /// BMR is 33 and BMRDevice 34. The Exchange members then run from 35 to 48, and the
        /// VolumeImage members from 49 to 53.
        /// </summary>
        BMR,
        BMRDevice,
        Exchange2003,
        Exchange2003MSInfoStore,
        Exchange2003StorageGroup,
        Exchange2003MailBoxFolder,
        Exchange2007Server,
        Exchange2007StorageGroup,
        Exchange2007Database,
        Exchange2007ServerIncomplete,
        Exchange2007StorageGroupIncomplete,
        Exchange2007DatabaseIncomplete,
        Exchange2010Server,
        Exchange2010Database,
        Exchange2010ServerIncomplete,
        Exchange2010DatabaseIncomplete,
        VolumeImage,
        VolumeImageIncomplete,
        VolumeImageFailed,
        VolumeImageApplicationAwareness,
        VolumeImageSqlVolumes,
        /// <summary>
        /// Members appended at the end keep every earlier number unchanged. Inserting a member
        /// above any line here would renumber everything after it.
        /// </summary>
        LinuxBMR,
        BackupEntireMachine,
        SystemState_SubsystemFiles,
        SystemState_SubsystemAvailableButItsCorrrupt,
        SystemState_SchemaPresentPartitionsNotAvailable
    }
}
