/*
 * Holds the shared vocabulary of the agent and portal: string keys, numeric defaults and
 * enumerations, grouped as nested classes and enums under one Constants class. The two Parse
 * helpers turn text into any of these enums by member name or number, ignoring case; one throws on
 * bad text and the other falls back to a default. Nothing here holds state, since everything is a
 * const or a type. Const values are compiled into the assemblies that use them, so a change only
 * takes effect once those callers are rebuilt.
 */
using System;

namespace TalviVel.Utility
{
    /// <summary>
    /// Acts as a container: members are reached as Constants.X or Constants.Parameters.X, and the
    /// nested enums are named like Constants.StatusType, which is the form the Parse helpers take
    /// as T.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Enum.Parse with ignoreCase true accepts any casing of a member name, a comma-separated
        /// list of names, or a numeric string. For example, Parse&lt;StatusType&gt;("warning")
        /// gives WARNING, and Parse&lt;StatusType&gt;("7") gives the value 7 even though no member
        /// has it. Unknown names, empty text or a T that is not an enum throw ArgumentException,
        /// and null throws ArgumentNullException.
        /// </summary>
        static public T Parse<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }

        /// <summary>
        /// Parses the same way as the overload above, but turns any ArgumentException into def, so
        /// it suits optional text where a missing or bad value should not stop the caller.
        /// </summary>
        static public T Parse<T>(string value, T def)
        {
            // rv starts as the fallback, so every failure that is caught simply returns def.
            T rv = def;

            // ArgumentNullException derives from ArgumentException, so null, empty text, unknown
            // names and a non-enum T all yield def; Parse("bogus", StatusType.ERROR) returns
            // ERROR. A numeric string outside the underlying type's range throws
            // OverflowException, which is not caught and reaches the caller.
            try
            {
                rv = (T)Enum.Parse(typeof(T), value, true);
            }
            catch (ArgumentException)
            {
            }

            return rv;
        }


        /// <summary>
        /// UNDEFINED and UNKNOWN match enum members of the same names, so
        /// Parse&lt;AgentGroupTypes&gt;(Constants.UNKNOWN) yields AgentGroupTypes.UNKNOWN, and
        /// likewise for other enums that have such members.
        /// </summary>
        public const string UNDEFINED = "UNDEFINED";
        public const string UNKNOWN = "UNKNOWN";
        public const string STRING_COLON = ":";
        public const string PATH_SEPERATOR_UNIX = "/";
        /// <summary>
        /// The C# literal is a single backslash character, just as PATH_SEPERATOR_UNIX is a single
        /// forward slash.
        /// </summary>
        public const string PATH_SEPERATOR_WIN = "\\";

        //agent config XML uses this to indicate use default system paging size
        public const int DEFAULT_PAGESIZE = -1;

        //The base of page size is hundred. Page size of 0 -> 100 records in a page
        //Page size of 1 -> 200 records in a page
        public const uint BASE_PAGESIZE = 100;

        //it is the length of the Safeset which user sees in waytools GUI
        public const int SAFESET_LENGTH = 8;

        public const int TERMINATE_WAIT_PERIOD = 2000;  //2s
        /// <summary>
        /// MAX_PLUGIN_COUNT and MAX_RETENTION_COUNT share the value 10 with MAX_VAULT_COUNT, but
        /// they are separate constants, so changing one leaves the others as they are.
        /// </summary>
        public const int MAX_PLUGIN_COUNT = 10;
        public const int MAX_RETENTION_COUNT = 10;

        /// <summary>
        /// Matches the DAILY member of DefaultRetention without regard to case, so
        /// Parse&lt;DefaultRetention&gt;(RETENTION_DAILY) gives DAILY.
        /// </summary>
        public const string RETENTION_DAILY = "Daily";

        public const string DEFAULT_LOG_FORMAT = "Full";

        /// <summary>
        /// The "*.*" can be used to include all files in the selection. 
        /// </summary>
        public const string FILE_FILTER_ALL = "*.*";

        //Added for Delta
        public const int DEFAULT_DELTA_BLOCK_SIZE = 32768;

        /// <summary>
        /// 480 = 8 × 60, which matches the comment's eight hours only when the value is counted in
        /// minutes.
        /// </summary>
        public const int DEFAULT_DEFER_TIME = 480; //Default 8 hrs        

        public const string WEBCC_ADMIN_COMPANY = "00000000-0000-0000-0000-000000000000";

        /// <summary>
        /// Both automated IDs follow the 8-4-4-4-12 hex layout that GuidHelper.IsGuid tests for, so
        /// they pass that check.
        /// </summary>
        public const string AUTOMATED_CUSTOMER_ID = "aaaaaaaa-aaaa-aaaa-aaaa-aaaaaaaaaaaa";
        public const string AUTOMATED_USER_ID = "bbbbbbbb-bbbb-bbbb-bbbb-bbbbbbbbbbbb";
        public const string AUTOMATED_CUSTOMER_NAME = "Automated Customer";
        public const string AUTOMATED_USER_NAME = "Automated User";

        public const int XML_AGENT_CONFIG_SCHEMA_VERSION = 1;

        //keep same with jobmanager.cs in backupclient project
        public const int MAX_VAULT_COUNT = 10;

        //Datetime info used in configurator and agent log
        public const String ISO_DATE_TIME_FORMAT = "d-MMM-yyyy H:mm:ss.ff zzz";
        /// <summary>
        /// Uses the same layout as ISO_DATE_TIME_FORMAT without the zzz offset. ff writes exactly
        /// two fractional digits (hundredths), H has no leading zero, and MMM is the abbreviated
        /// month name of the formatting culture, so the text depends on the culture despite the ISO
        /// name.
        /// </summary>
        public const String ISO_DATE_TIME_NO_ZONE = "d-MMM-yyyy H:mm:ss.ff";

        //default VaultRetry info if not configured in xml
        public const int DEF_VAULT_RETRYDELAY = 180;
        /// <summary>
        /// 10800 = 60 × 180, that is sixty DEF_VAULT_RETRYDELAY intervals.
        /// </summary>
        public const int DEF_VAULT_RETRYPERIOD = 10800;

        //default credentials for connecting to vault if not in customer object
        public const string DEF_VAULT_PORTS = "2546";

        //default onConnectionFailure field values
        public const string FIELD_PORT = "PORT";
        public const string FIELD_MAILONERROR = "MAILONERROR";


        // custom object keys used in locating system credentials in customer object
        public const string CUSTOMOBJ_CRED_INSTANCE = "INSTANCE";
        /// <summary>
        /// The key texts are INSTANCE, DATABASE and TYPE; note that CUSTOMOBJ_CRED_SUBCONSUM holds
        /// the text TYPE.
        /// </summary>
        public const string CUSTOMOBJ_CRED_DATABASE = "DATABASE";
        public const string CUSTOMOBJ_CRED_SUBCONSUM = "TYPE";

        /// <summary>
        /// The dollar signs keep this key distinct from all the plain upper-case word keys beside
        /// it.
        /// </summary>
        public const string CUSTOMOBJ_DEFAULT = "$DEFAULT$";

        /// <summary>
        /// Button key strings, all with the prefix iBtn_. Casing after the prefix is not uniform
        /// (iBtn_Yes against iBtn_continue), so a case-sensitive lookup must use each text exactly
        /// as written.
        /// </summary>
        public class ImageButton
        {
            //core images
            public const string Yes = "iBtn_Yes";
            public const string No = "iBtn_No";
            public const string Close = "iBtn_Close";
            public const string Cancel = "iBtn_Cancel";
            public const string OK = "iBtn_OK";

            //Additional
            public const string Terminate = "iBtn_Terminate";
            public const string Stop = "iBtn_Stop";
            public const string Continue = "iBtn_continue";
            public const string YesToAll = "iBtn_yesToAll";
            public const string NoToAll = "iBtn_noToAll";
            public const string RebootNow = "iBtn_rebootNow";
            public const string RebootLater = "iBtn_rebootLater";
            public const string Init = "iBtn_initiate";
            public const string Ignore = "iBtn_ignore";
            public const string Eject = "iBtn_eject";
            public const string Tape = "iBtn_Tape";
            public const string Disk = "iBtn_Disk";
            public const string Network = "iBtn_Network";
            public const string Quit = "iBtn_Quit";
            public const string None = "iBtn_None";

            public const string File = "iBtn_File";
            public const string Directory = "iBtn_Directory";

            public const string Summary = "iBtn_Summary";
            public const string Full = "iBtn_Full";
            public const string Brief = "iBtn_Brief";
        }

        #region Parameters
        /// <summary>
        /// Option names as key strings. Most are lower case, but several are Pascal case
        /// (IgnoreAlternateData, SuppressArchiveBitProcessing), so a case-sensitive store must use
        /// each text exactly as given.
        /// </summary>
        public class Parameters
        {

            //#BACKUP#
            //NEW

            public const string CREATESUBDIR = "createsubdirs";
            public const string IGNOREALTDATA = "IgnoreAlternateData";
            public const string IGNOREDATA = "ignoredata";
            public const string IGNORESECURITY = "ignoresecurity";
            //SuppressArchiveBitProcessing
            public const string SUPPRESS_ARCHIVEBIT = "SuppressArchiveBitProcessing";
            public const string OVERWRITE = "overwrite";
            public const string REPLACELOCKED = "replacelocked";

            //if true, redirect stderr and stdout to logfile.
            public const string LOGTOFILE = "logtofile";

            public const string RENAMEOVERWRITE = "renameoverwrite";

            //#RESTORE#
            public const string SYSTEMSTATE_RESTOREALTLOC = "alternatelocation";       //no space after restore, to allow wt to parse
            public const string SYSTEMSTATE_RESTORESYSVOLTYPE = "sysvoltype";
            public const string SYSTEMSTATE_RESTORESYSVOLALTLOC = "sysvolalternatelocation";
            public const string SYSTEMSTATE_RESTORETYPE = "restoretype";
            public const string SYSTEMSTATE_RESTOREQUORUM = "clusterquorumonly";
            public const string SYSTEMSTATE_SYSFILES = "SystemFiles";

            //END:NEW

            public const string USEORIGDIR = "useorigdirs";
            public const string BACKUPTYPE = "backuptype";
            public const string DELETELOGS = "deletelogs";

            //#IDB

            public const string SERVERNAME = "serverName";
            public const string ROLLFORWARD = "rollforward";
            public const string LOG_ALTLOCATION = "LogAlternateLocation";
            public const string HARDRECOVERY = "hardrecovery";

            //Bandwidth Throttling
            public const string ENABLEBANDWIDTHTHROTTLING = "EnableBandwidthThrottling";

            //Netware file compression
            public const string LOCALFILE_NETWARECOMPRESSION = "SupportNetwareFileCompression";
            public const string LOCALFILE_DETECTQFSCHANGES = "DetectQFSChanges";

            //System State Backup            
            public const string SYSTEMSTATE_NDSPARTITION = "NDSPartition";
            public const string SYSTEMSTATE_NDSBACKUPTYPE = "NDSBackupType";
            public const string SYSTEMSTATE_NDSRESTORESECURITYOBJECTS = "NDSRestoreSecurityObjects";
            /// <summary>
            /// The text differs from the constant name (NDSRestoreServerDaata); a key lookup
            /// matches the string, not the constant name.
            /// </summary>
            public const string SYSTEMSTATE_NDSRESTORESERVERDATA = "NDSRestoreServerDaata";

            //Exchange Options
            public const string ENCRYPTIONPASSWORDHINT = "EncryptionPasswordHint";
            // mailbox
            public const string EXCLUDE_MAILBOX_MESSAGES = "ExcludeMailboxMessages";
            public const string EXCLUDE_MAILBOX_CALENDAR = "ExcludeMailboxCalendar";
            public const string EXCLUDE_MAILBOX_NOTE = "ExcludeMailboxNote";
            public const string EXCLUDE_MAILBOX_TASKS = "ExcludeMailboxTasks";
            public const string EXCLUDE_MAILBOX_OUTBOX = "ExcludeMailboxOutbox";
            public const string EXCLUDE_MAILBOX_SENTMAIL = "ExcludeMailboxSentmail";
            public const string EXCLUDE_MAILBOX_WASTEBASKET = "ExcludeMailboxWastebasket";
            public const string EXCLUDE_MAILBOX_ATTACHMENTS = "ExcludeMailboxAttachments";
            public const string EXCLUDE_MAILBOX_JOURNAL = "ExcludeMailboxJournal";
            public const string EXCLUDE_MAILBOX_CONTACT = "ExcludeMailboxContact";
            // public folder
            public const string EXCLUDE_PUBLICFOLDER_MESSAGES = "ExcludePublicFolderMessages";
            public const string EXCLUDE_PUBLICFOLDER_CALENDAR = "ExcludePublicFolderCalendar";
            public const string EXCLUDE_PUBLICFOLDER_NOTE = "ExcludePublicFolderNote";
            public const string EXCLUDE_PUBLICFOLDER_TASKS = "ExcludePublicFolderTasks";
            public const string EXCLUDE_PUBLICFOLDER_ATTACHMENTS = "ExcludePublicFolderAttachments";
            public const string EXCLUDE_PUBLICFOLDER_JOURNAL = "ExcludePublicFolderJournal";
            public const string EXCLUDE_PUBLICFOLDER_CONTACT = "ExcludePublicFolderContact";
            // online archive
            public const string EXCLUDE_MAILBOX_ARCHIVE = "ExcludeMailboxOnlineArchive";

            //for restore plugin
            public const string RESTORE_FOLDER = "restorefolder";
            public const string RESTORE_TO = "restoreto";
            public const string HOSTNAME = "hostname";
            public const string TYPE = "type";
            public const string INTERFACE = "interface";
            public const string NORECOVERY = "norecovery";
            public const string SQLINSTANCE = "instance";
            /// <summary>
            /// SQLWITHREPLACE and WITH_REPLACE hold the same text, withreplace, so a dictionary
            /// keyed by these strings treats them as one entry.
            /// </summary>
            public const string SQLWITHREPLACE = "withreplace";
            //cannot use DATABASE as key to key-value collection
            //to avoid duplication with constant.DATABASE.
            public const string DATABASE = "database";
            public const string SERVER = "server";
            public const string RESTORE_FILE = "restorefile";
            public const string WITH_REPLACE = "withreplace";


            //of type VaultType
            public const string PRIMARY_VAULT = "primary";
            public const string ATTACHED_VAULT = "attached";
            public const string ATTACHED_CONTINUE_VAULT = "attachedcontinue";
            public const string DETACHED_VAULT = "detached";
            public const string DETACHED_CONTINUE_VAULT = "detachedcontinue";
            
            // Values
            public const string TRUE = "true";
            /// <summary>
            /// TRUE and FALSE are lower case, unlike bool.ToString(), which gives True and False;
            /// bool.Parse accepts either casing.
            /// </summary>
            public const string FALSE = "false";

            //vmware
            public const string QUIESCE_GUEST_SYSTEM = "SnapshotQuiesceGuestFS";
            public const string SNAPSHOT_MEMORY = "SnapshotMemory";
            /// <summary>
            /// SNAPSHOT_REVERT_STEPS holds the text SnapshotRevertImpact, and QUIESCE_GUEST_SYSTEM
            /// holds SnapshotQuiesceGuestFS; keys match on these texts, not on the constant names.
            /// </summary>
            public const string SNAPSHOT_REVERT_STEPS = "SnapshotRevertImpact";
            public const string REGISTER_VM = "RegisterVM";
            public const string VALIDATE_EXCHANGE_DB = "ValidateExchangeDB";
            public const string BACKUP_ACTIVE_ONLY = "BackupActiveOnly";
        }
        #endregion

        /// <summary>
        /// Mixes two kinds of value: DEF_JOB_NAME_LENGTH is a number, while MAX_JOB_NAME_LENGTH and
        /// SUPPORT_RANDOM_RESTORE are key names, so no maximum length is stored here.
        /// </summary>
        public class VaultFeatures
        {
            /// <summary>
            /// Equals SAFESET_LENGTH (8), but the two are separate constants.
            /// </summary>
            public const int DEF_JOB_NAME_LENGTH = 8;
            public const string MAX_JOB_NAME_LENGTH = "MaxTaskNameLength";
            public const string SUPPORT_RANDOM_RESTORE = "SupportRandomRestore";
        }

        #region GENERAL TYPES

        /// <summary>
        /// Members have no explicit values, so AUTH = 0 and UNDEFINED = 3.
        /// default(SystemStateRestoreType) is therefore AUTH, not UNDEFINED, and an unset field
        /// reads as AUTH.
        /// </summary>
        public enum SystemStateRestoreType
        {
            AUTH,
            NONAUTH,
            PRIMARY,
            UNDEFINED
        }

        /// <summary>
        /// SUCCESS is 0 and therefore the default value; WARNING is 1 and ERROR is 2.
        /// </summary>
        public enum StatusType
        {
            SUCCESS,
            WARNING,
            ERROR
        }

        /// <summary>
        /// Members number from 0 (AGENTNAME) to 12 (AGENTMODE) in declaration order. Inserting a
        /// member in the middle renumbers everything after it, which matters wherever the number
        /// rather than the name is stored.
        /// </summary>
        public enum SearchRestrictType
        {
            AGENTNAME,
            AGENTTYPE,
            AGENTVERSION,
            OSVERSION,
            OSTYPE,
            PLUGINTYPE,
            AVAILABILITY,
            BACKUPSTATUS,
            OSSUPERTYPE,
            JOBNAME,
            JOBPLUGINTYPE,
            JOBBACKUPSTATUS,
            AGENTMODE
        }

        /// <summary>
        /// added for AgentGroup
        /// </summary>
        public enum AgentGroupInternalNames
        {
            /// <summary>
            /// user defined folder
            /// </summary>
            USERDEFINED,

            /// <summary>
            /// AgentGroup: Unconfigured Agents, StatusID=0
            /// </summary>
            UNCONFIGUREDAGENTS,

            /// <summary>
            /// AgentGroup: Unsorted Agents, StatusID=1, System
            /// </summary>
            UNSORTEDAGENTS,

            /// <summary>
            /// AgentGroup: Failed Backups, StatusID=2, System
            /// </summary>
            FAILEDBACKUPS,

            /// <summary>
            /// AgentGroup: Missed Backups, StatusID=3, System
            /// </summary>
            MISSEDBACKUPS,

            /// <summary>
            /// AgentGroup: Backups with Errors, StatusID=4, System
            /// </summary>
            BACKUPWITHERRORS,

            /// <summary>
            /// AgentGroup: Backups with Warnings, StatusID=5, System
            /// </summary>
            BACKUPWITHWARNINGS,

            /// <summary>
            /// AgentGroup: All Agents, StatusID=6, System
            /// </summary>
            ALLAGENTS,

            /// <summary>
            /// AgentGroup: Deferred, StatusID=7, System
            /// </summary>
            DEFERRED
        }
        #endregion
        #region operating system types



        /// <summary>
        /// added for support of single thread, combined thread, and BP models for backup
        /// </summary>
        public enum BackupThreadModel
        {
            /// <summary>
            /// Default is 0 and MaximumBlockProcessor is 4. RestoreThreadModel lists the first four
            /// names with the same numbers, so a numeric cast between the two enums keeps those
            /// names, while 4 has no restore counterpart.
            /// </summary>
            Default,
            Single,
            Combined,
            BlockProcessor,
            MaximumBlockProcessor
        }

        //added for continuous backup RD2008 20080630
        public enum LogFilePageSize
        {
            /// <summary>
            /// The values equal the numbers in the names, so (int)LogFilePageSize.HUNDRED is 100.
            /// </summary>
            TEN = 10,
            HUNDRED = 100,
            THOUSAND = 1000
        }

        #endregion


        #region dss related types


        public enum NetworkDetectionInterval
        {
            /// <summary>
            /// Casting gives 0, 1, 5 or 10, and NEVER (0) is also the default.
            /// Parse&lt;NetworkDetectionInterval&gt;("5") yields FIVE because numeric text is
            /// accepted.
            /// </summary>
            NEVER = 0, ONE = 1, FIVE = 5, TEN = 10
        }



        /// <summary>
        /// BACKUP is 0 and the default; MOUNT is 5.
        /// </summary>
        public enum JobOperation
        {
            BACKUP,
            RESTORE,
            SYNCH,
            BACKUPVPB,
            SELECTION_SCAN,
            MOUNT
        }

        public enum AgentAvailability
        {
            /// <summary>
            /// ONLINE is 0, so an unset AgentAvailability reads as ONLINE.
            /// </summary>
            ONLINE,
            OFFLINE
        }


        /// <summary>
        /// Implicitly numbered from UNDEFINED = 0 to NONE = 16; for example, SQL_2012 is 4 and
        /// VMWARE is 10. UNDEFINED and NONE are distinct members with different values.
        /// </summary>
        public enum Plugins
        {
            UNDEFINED,
            EXCH,
            EXCHMAPI,
            SQL_SERVER,
            SQL_2012,
            ORACLE,
            ORACLE_RMAN,
            OTM,
            VAULT,
            CLUSTER,
            VMWARE,
            SHAREPOINT,
            EXCHANGE_VSS,
            DPM,
            EXCHANGE_2010,
            VSPHERE,
            NONE
        }

        /// <summary>
        /// Written in hex but the values are plain 0, 1 and 2; this is not a flag set, so compare
        /// values with ==.
        /// </summary>
        public enum PreferenceLevel
        {
            Default = 0x00000000,
            Custom = 0x00000001,
            Inherit = 0x00000002
        }

        /// <summary>
        /// UNDEFINED is -1, so default(AgentGroupTypes) is UNKNOWN (0), not UNDEFINED.
        /// </summary>
        public enum AgentGroupTypes
        {
            UNDEFINED = -1,
            UNKNOWN = 0,
            PREDEFINED = 1,
            FOLDER = 2,
            SEARCH = 3,
            DASHBOARD = 4,
            PROPAGATION = 5,
            SUPPORTUSER = 6
        }

        /// <summary>
        /// SYSTEM = 0 is the default value.
        /// </summary>
        public enum AgentGroupLevel
        {
            SYSTEM = 0,
            COMPANY = 1,
            USER = 2
        }


        /// <summary>
        /// UNDEFINED is -1 and GRANDFATHER_FATHER_SON is 0, so an unset ScheduleRotation reads as
        /// GRANDFATHER_FATHER_SON rather than UNDEFINED.
        /// </summary>
        public enum ScheduleRotation
        {
            UNDEFINED = -1,
            GRANDFATHER_FATHER_SON = 0,
            FATHER_SON = 1,
            SON = 2,
            //this will be exposed as weekly
            UNKNOWN = 3
        }



        /// <summary>
        /// DEFAULT = 0 is also the default value of the enum.
        /// </summary>
        public enum RetentionOverride
        {
            DEFAULT = 0,
            ALLOW = 1,
            DISALLOW = 2
        }



        /// <summary>
        /// UNDEFINED is 0 here and so is the default, unlike the enums that give UNDEFINED the
        /// value -1.
        /// </summary>
        public enum ExchangeRestoreType
        {
            UNDEFINED,
            ORIGINAL,
            NEW,
            PST,
            FILES
        }

        #endregion


        #region jms.wcfcc related types

        /// <summary>
        /// NO_ACCESS is 0, so an unset access level reads as NO_ACCESS; ADMIN is 1 and ALL is 2.
        /// </summary>
        public enum WRAccessLevel
        {
            /// <summary>
            /// NO ACCESS
            /// </summary>
            NO_ACCESS,

            /// <summary>
            /// ADMIN
            /// </summary>
            ADMIN,

            /// <summary>
            /// ALL
            /// </summary>
            ALL
        }

        /// <summary>
        /// Values are implicit: COMPLETED = 0 is the default, UNDEFINED is 8 and SKIPPED is 14, so
        /// an unset JobStatusResult reads as COMPLETED.
        /// </summary>
        public enum JobStatusResult
        {
            COMPLETED,
            FAILED,
            CANCELLED,
            INCOMPLETE,
            NEVER_RUN,
            COMPLETED_WITH_ERRORS,
            COMPLETED_WITH_WARNINGS,
            OVERDUE,
            UNDEFINED,
            FAILED_LOAD,
            DEFERRED,
            DEFERRED_WITH_ERRORS,
            DEFERRED_WITH_WARNINGS,
            NO_FILES,
            SKIPPED
        }
        #endregion

        #region Old webservice related
        /// <summary>
        /// ALL = 0 is the default value, so UNDEFINED has to be set explicitly.
        /// </summary>
        public enum NDSBackupType
        {
            UNDEFINED = -1,
            ALL = 0,
            USERROOT = 1,
            SPECIFY = 2
        }

        //Added for drag and drop recovery
        public enum RestoreSourceType
        {
            /// <summary>
            /// Only UNDEFINED is given a value (-1), and the rest continue from it: VAULT = 0, TAPE
            /// = 1 and DIRECTORY = 2. The default is therefore VAULT.
            /// </summary>
            UNDEFINED = -1,
            VAULT,
            TAPE,
            DIRECTORY
        }

        /// <summary>
        /// added for support of single thread, combined thread, and BP models for restore
        /// </summary>
        public enum RestoreThreadModel
        {
            /// <summary>
            /// There is no MaximumBlockProcessor member here, so
            /// Parse&lt;RestoreThreadModel&gt;("MaximumBlockProcessor") throws, and the
            /// two-argument Parse returns its fallback.
            /// </summary>
            Default,
            Single,
            Combined,
            BlockProcessor
        }
        #endregion

        #region New

        //based on EBackup Home style since EBackup Pro does not define guid
        //Values for infocode of agent get info
        public enum OperationSystemSuperType
        {
            /// <summary>
            /// PathValidator switches on these explicit numbers. UNKNOWN = 4, and any value outside
            /// 0–4, take that class's branch that tries every rule.
            /// </summary>
            WINDOWS = 0,
            NETWARE = 1,
            UNIX = 2,
            ISERIES = 3,
            UNKNOWN = 4

        }

        //the status of agent
        public enum AgentStatus
        {
            /// <summary>
            /// UNDEFINED = 00 is simply 0. FAILED is set to 1 and the rest follow, so MISSED = 2,
            /// WARNING = 3, ERROR = 4, OK = 5 and DEFERRED = 6.
            /// </summary>
            UNDEFINED = 00,
            FAILED = 1,
            MISSED,
            WARNING,
            ERROR,
            OK,
            DEFERRED
        }

        public enum IDType
        {
            /// <summary>
            /// UNKNOWN = 0, followed by JOB = 1 up to SAFESET = 4, then FileID = 5.
            /// </summary>
            UNKNOWN = 0,
            JOB,
            VAULT,
            COMPUTER,
            SAFESET,
            FileID
        }

        /// <summary>
        /// DAILY = 0 is the default; WEEKLY is 1 and MONTHLY is 2.
        /// </summary>
        public enum DefaultRetention
        {
            DAILY,
            WEEKLY,
            MONTHLY
        }


        #region Agent Types
        public enum AgentKitType
        {
            /// <summary>
            /// Numbered from WINDOWS_SERVER_AGENT_32 = 0 to VRA_SERVER_AGENT_32 = 9 in declaration
            /// order.
            /// </summary>
            WINDOWS_SERVER_AGENT_32,
            WINDOWS_SERVER_AGENT_64,
            WINDOWS_DESKTOP_AGENT_32,
            WINDOWS_DESKTOP_AGENT_64,
            AIX_SERVER_AGENT_32,
            HPUX_SERVER_AGENT_32,
            LINUX_SERVER_AGENT_32,
            SOLARIS_SERVER_AGENT_32,
            NETWARE_SERVER_AGENT_32,
            VRA_SERVER_AGENT_32
        }
        #endregion


        /// <summary>
        /// Each member is a single bit, so members combine with |: ATTR_READ_ONLY | ATTR_HIDDEN is
        /// 3, and its ToString gives "ATTR_READ_ONLY, ATTR_HIDDEN". The highest bit used is
        /// 0x40000000 (bit 30), which keeps every combination non-negative in an int. Test a flag
        /// with (value &amp; flag) != 0 or with HasFlag.
        /// </summary>
        [Flags]
        public enum AttributeFlags
        {
            ATTR_READ_ONLY = 1,
            ATTR_HIDDEN = 2,
            ATTR_SYSTEM = 4,
            ATTR_EXECUTE_ONLY = 8,
            ATTR_SOURCE_DIRECTORY = 0x10,
            ATTR_ARCHIVE = 0x20,
            ATTR_RESERVED1 = 0x40,
            ATTR_SHAREABLE = 0x80,
            ATTR_RESERVED2 = 0x100,
            ATTR_RESERVED3 = 0x200,
            ATTR_RESERVED4 = 0x400,
            ATTR_NO_SUBALLOCATE = 0x800,
            ATTR_TRANSACTIONAL = 0x1000,
            ATTR_RESERVED5 = 0x2000,
            ATTR_RESERVED6 = 0x4000,
            ATTR_RESERVED7 = 0x8000,
            ATTR_PURGE_ON_DELETE = 0x10000,
            ATTR_NO_RENAME = 0x20000,
            ATTR_NO_DELETE = 0x40000,
            ATTR_NO_COPY = 0x80000,
            ATTR_RESERVED8 = 0x100000,
            ATTR_RESERVED9 = 0x200000,
            ATTR_MIGRATED = 0x400000,
            ATTR_NO_MIGRATE = 0x800000,
            ATTR_RESERVED10 = 0x1000000,
            ATTR_COMPRESS = 0x2000000,
            ATTR_COMPRESSED = 0x4000000,
            ATTR_NO_COMPRESS = 0x8000000,
            ATTR_RESERVED11 = 0x10000000,
            ATTR_NOT_COMPRESSIBLE = 0x20000000,
            ATTR_MODIFIED = 0x40000000
        }

        /// <summary>
        /// The values are consecutive numbers, not bits: SUPPORTS_EXCLUDE (3) equals
        /// SUPPORTS_INCLUDE | REQUIRES_INCLUDE. A feature must therefore be compared with ==, since
        /// a mask test for REQUIRES_INCLUDE would also match SUPPORTS_EXCLUDE.
        /// </summary>
        public enum Features
        {
            UNDEFINED = 0x00000000,
            SUPPORTS_INCLUDE = 0x00000001,
            REQUIRES_INCLUDE = 0x00000002,
            SUPPORTS_EXCLUDE = 0x00000003,
            DATE_FILTERING = 0x00000004
        }

        /// <summary>
        /// Consecutive numbers from 0 to 0x10 (16), not bits; each value names one feature, and
        /// members must not be OR-ed together.
        /// </summary>
        public enum CatalogSystemStateFeatures
        {
            UNDEFINED = 0x00000000,
            NETWARE_NDS = 0x00000001,
            BOOT_FILES = 0x00000002,
            ACTIVE_DIRECTORY = 0x00000003,
            CERTIFICATE = 0x00000004,
            SYSTEM_VOLUME = 0x00000005,
            SYSTEM_FILES = 0x00000006,
            REGISTRY = 0x00000007,
            CLUSTER = 0x00000008,
            IIS_METABASE = 0x00000009,
            COM_PLUS = 0x0000000a,
            PERFORMANCE_COUNTERS = 0x0000000b,
            EVENT_LOGS = 0x0000000c,
            SYSTEM_STATE = 0x0000000d,
            RSM = 0x0000000e,
            TERMINAL_SERVICES = 0x0000000f,
            UNKNOWN = 0x00000010
        }

        public enum CatalogEntryAttributes
        {
            /// <summary>
            /// NONSELECTABLE is 0, so it is also the default value of the enum.
            /// </summary>
            NONSELECTABLE = 0x00000000
        }

        #endregion
    }
}
