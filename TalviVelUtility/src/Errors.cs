/*
 * Defines integer result codes passed between the agent and the portal: zero is success, most
 * failures are negative, and a separate block from 100 covers XMPP messaging. Numbers are reused
 * across groups, so one value can stand for several constants. Callers must know which group a
 * code comes from to read it.
 */
namespace TalviVel.Utility
{
    public class Errors
    {
        //we could never get more than 1 error code in agent. 
        //if it is less than -10000, then agent should load CESBackupEngine.DLL get error message in 
        //CESBackupEngine.DLL exceptions.resx
        public const int MAX_AGENT_ERROR_CODE = -100000;

        public const int OK = 0; //use for NULL exception, log
        public const int ERROR = -1;   //Log   
        public const int FAILED = -2;  //Messagebox() and log

        //Error for SetSchedule
        public const int NO_SCHEDULE_ENTRY = -3;

        //Error for GetInfo
        public const int AGENT_INCOMPATIBLE_LOWER= -4;
        public const int AGENT_INCOMPATIBLE_UPPER = -5;
        public const int AGENT_INCOMPATIBLE_OS = -6;

        //Error for BadVaultComputerId
        public const int BAD_VAULTCOMPUTERID = -7;

        /// <summary>
        /// CONNECT_FAILED and AUTHORIZE_FAILED reuse -1 and -2, the values of ERROR and FAILED, so
        /// a switch cannot have a separate case for each of them.
        /// </summary>
        public const int CONNECT_FAILED = -1;
        public const int AUTHORIZE_FAILED = -2;

        #region Agent Specific Errors
        //satus code of EBS.DLL, 
        //see CESEProcessor.cs for definition
        public const int NOT_LOADED = -3;    //MessageBox and log
        /// <summary>
        /// From here on several numbers repeat earlier ones: NULL_ARGUMENT is -4 like
        /// AGENT_INCOMPATIBLE_LOWER, and NO_AGENTCONFIGURATION is -7 like BAD_VAULTCOMPUTERID.
        /// </summary>
        public const int NULL_ARGUMENT = -4; //Log  
        public const int VSMP_FAILED = -5;
        public const int FILELIST_FAILED = -6;

        public const int NO_AGENTCONFIGURATION = -7;  //log
        public const int FILELOAD_FAILED = -8;    //MessageBox() and log
        public const int ALREADY_REGISTERED = -9;   //MessageBox()
        /// <summary>
        /// This code is positive, unlike its neighbours, as are FILE_VERSION, FILE_EXISTS,
        /// FILE_NOT_EXISTS, JOB_MODIFIED, VAULT_SWITCHED, PROPAGATE_RUNNING, VVC_TOO_NEW and
        /// BASEFILE_NOTFOUND. A test such as code &lt; 0 treats all of these as non-failures.
        /// </summary>
        public const int EMPTY_FILE = 10;

        public const int FILE_TOOBIG = -11;
        public const int FAILED_CREATEBUF = -12;
        public const int FILESAVE_FAILED = -13;
        public const int INDEX_OUTOFBOUNDS = -14;
        public const int NOMORE_VAULTS = -15;
        public const int REGISTRATION_FAILED = -16;
        //error for some value list
        public const int WRONG_VALUELIST = -17;
        public const int FILE_VERSION = 18;
        public const int NULL_HANDLE = -19;

        public const int NO_SCHEDULECONFIGURATION = -20;
        public const int FILE_EXISTS = 21;
        public const int FILE_NOT_EXISTS = 22;
        public const int JOB_MODIFIED = 23;

        public const int RESTOREJOB_NOTREADY = -24;
        public const int RESTOREJOB_NOTCONFIGURED = -25;
        public const int NO_VAULT_CONFIGURED = -26;
        public const int VAULT_SWITCHED = 27;
        public const int TASK_SOURCE_EMPTY = -28;

        public const int PROPAGATE_RUNNING = 29;

        //job too new
        public const int VVC_TOO_NEW = 30;

        //syntax error
        public const int SYNTAX_ERROR = -31;

        //base file of an incremental not found
        public const int BASEFILE_NOTFOUND = 32;

        public const int JOB_WITHOUT_VAULT = -33;
        #endregion

        #region OTM Error Codes

        /// <summary>
        /// The XMPP codes are 100 and then 102 to 106; no member holds 101.
        /// </summary>
        public const int XMPP_SERIALIZATION = 100;
        public const int XMPP_DESERIALIZATION = 102;
        public const int XMPP_INVALID_METHOD = 103;
        public const int XMPP_INVALID_PARAMETERS = 104;
        public const int XMPP_INVOKING_METHOD = 105;
        public const int XMPP_TIMEOUT = 106;

        #endregion
    }
}
