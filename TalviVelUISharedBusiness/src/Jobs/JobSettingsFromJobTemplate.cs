using TalviVel.UI.Shared.Business.Jobs.Backup;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Schedule;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Class contains properties related to job <see cref="BasicBackupPlan"/> based on job template settings.
    /// </summary>
    public class JobSettingsFromJobTemplate
    {        
        /// <summary>
        /// Gets or sets the job name.
        /// </summary>
        /// <value>The job name.</value>
        public string JobName { get; set; }

        /// <summary>
        /// Gets or sets the job description.
        /// </summary>
        /// <value>The job description.</value>
        public string JobDescription { get; set; }

        /// <summary>
        /// Gets or sets the type of the job.
        /// </summary>
        /// <value>The type of the job.</value>
        public JobType JobType { get; set; }

        /// <summary>
        /// Gets or sets the job include items.
        /// </summary>
        /// <value>The included items.</value>
        /// <remarks>Job template sources validated and keep only included flag is "true"</remarks>
        public IList<NormalBackupSelectionItem> IncludedItems { get; set; }

        /// <summary>
        /// Gets or sets the job exclude items.
        /// </summary>
        /// <value>The excluded items.</value>
        /// <remarks>Job template sources validated and keep only included flag is "false"</remarks>
        public IList<NormalBackupSelectionItem> ExcludedItems { get; set; }

        /// <summary>
        /// Gets or sets the job schedules (can be more than default 1).
        /// </summary>
        /// <value>The schedules.</value>
        public IList<ScheduleEntryFromJobTemplate> Schedules { get; set; }

        /// <summary>
        /// Gets or sets the number retries.
        /// </summary>
        /// <value>The number of retries.</value>
        public int NumberOfRetries { get; set; }

        /// <summary>
        /// Gets or sets the delay before retry in seconds.
        /// </summary>
        /// <value>The delay before retry in seconds.</value>
        public int DelayBeforeRetryInSeconds { get; set; }


        /// <summary>
        /// Leaves all lists null; callers must assign IncludedItems, ExcludedItems and Schedules
        /// before enumerating them.
        /// </summary>
        public JobSettingsFromJobTemplate()
        {
            
        }
    }
}
