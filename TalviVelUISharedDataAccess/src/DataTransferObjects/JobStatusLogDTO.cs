/*
 * One job status log record: which job and agent, a one-character activity code, type, result,
 * timestamps, size, error and warning counts, log file and deferred flag. The parameterless
 * constructor leaves every property at its default.
 */
using System;
using TalviVel.UI.Shared.DataAccess.Helpers;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class JobStatusLogDto
    {
        public int JobStatusLogId { get; set; }
        public char Activity { get; set; }
        public DateTime CreatedOn { get; set; }
        public string JobId { get; set; }
        public Guid AgentId { get; set; }
        public string Type { get; set; }
        public string Result { get; set; }
        /// <summary>
        /// CreatedOn and DateTime are separate timestamps. Neither is derived from the other.
        /// </summary>
        public DateTime DateTime { get; set; }
        public long OriginalSize { get; set; }
        public int Errors { get; set; }
        public int Warnings { get; set; }
        public string LogFile { get; set; }
        public bool IsDeferred { get; set; }

        public JobStatusLogDto()
        {
        }
    }
}
