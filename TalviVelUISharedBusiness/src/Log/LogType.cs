namespace TalviVel.UI.Shared.Business.Log
{
    /// <summary>
    /// Holds the log kinds an agent or a job can be asked for; the enum names are sent as text to
    /// the agent.
    /// </summary>
    public class LogType
    {
        public enum Agent
        {
            /// <summary>
            /// The inventory log
            /// </summary>
            INVENTORY,
            /// <summary>
            /// The agent logs
            /// </summary>
            AGENT,
            /// <summary>
            /// All logs
            /// </summary>
            ALL
        }

        /// <summary>
        /// Order matters only to code that casts these values to numbers; requests use the names.
        /// </summary>
        public enum Job
        {
            /// <summary>
            /// The backup logs
            /// </summary>
            BACKUP,
            RESTORE,
            SYNCH,
            SUMMARY,
            /// <summary>
            /// All logs
            /// </summary>
            ALL,
            MOUNT,
            RVMR
        }
    }
}
