/*
 * Read-only list of log files, either for an agent or for one job on an agent. The static Load
 * methods hand off to a shared LogFileCollectionLoader. It asks the agent for the file list and,
 * where the agent allows it, the log path, then wraps each entry as an AgentLogFile or JobLogFile.
 * The Loader setter replaces that shared instance for all later Load calls.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Log
{
    public class LogFileCollection : ReadOnlyCollection<ILogFile>
    {
        internal class LogFileCollectionLoader
        {
            /// <summary>
            /// The enum name, such as INVENTORY, is passed as the type string. The path is looked
            /// up only when CanGetLogPaths is true. Any exception from that lookup is swallowed and
            /// leaves the path empty, so the listing still succeeds. Every file in the result gets
            /// the same path.
            /// </summary>
            internal virtual List<ILogFile> Load(IAgentInternal agent, LogType.Agent type)
            {
                var fileInfoList = agent.LoadAgentLogFileList(type.ToString());

                string logPath = string.Empty;
                if (agent.CanGetLogPaths)
                {
                    try
                    {
                        logPath = agent.GetAgentLogPath();
                    }
                    catch
                    {}
                }

                return fileInfoList.Select(fileInfo => new AgentLogFile(agent, fileInfo, logPath)).Cast<ILogFile>().ToList();
            }

            /// <summary>
            /// Same steps as the agent overload, but the file list and the path are requested for
            /// the job's JobId.
            /// </summary>
            internal virtual List<ILogFile> Load(IAgentInternal agent, LogType.Job type, Jobs.JobReference jobReference)
            {
                var fileInfoList = agent.LoadJobLogFileList(type.ToString(), jobReference.JobId);

                string logPath = string.Empty;
                if (agent.CanGetLogPaths)
                {
                    try
                    {
                        logPath = agent.GetJobLogPath(jobReference.JobId);
                    }
                    catch
                    { }
                }

                return fileInfoList.Select(fileInfo => new JobLogFile(agent, jobReference, fileInfo, logPath)).Cast<ILogFile>().ToList();
            }
        }

        /// <summary>
        /// Because this field is static, a replacement set through Loader applies to every
        /// collection loaded afterwards.
        /// </summary>
        private static LogFileCollectionLoader logFileCollectionLoader = new LogFileCollectionLoader();

        internal static LogFileCollection.LogFileCollectionLoader Loader
        {
            set { logFileCollectionLoader = value; }
        }

        internal LogFileCollection(List<ILogFile> list)
            : base(list)
        {}


        internal static LogFileCollection Load(IAgentInternal agent, LogType.Agent type)
        {
            return new LogFileCollection(logFileCollectionLoader.Load(agent, type));
        }

        internal static LogFileCollection Load(IAgentInternal agent, LogType.Job type, Jobs.JobReference jobReference)
        {
            return new LogFileCollection(logFileCollectionLoader.Load(agent, type, jobReference));
        }
    }
}
