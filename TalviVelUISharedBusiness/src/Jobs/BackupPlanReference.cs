/*
 * Identifies a backup plan by its job id plus a name that must be neither null nor empty.
 * VaultJobId always throws, because a backup plan has no job on the vault.
 */
using System;

namespace TalviVel.UI.Shared.Business.Jobs
{
    [Serializable]
    public class BackupPlanReference : JobReference
    {
        #region private fields
        /// <summary>
        /// Set once in the constructor; a rename needs a new reference, as the Name setter in
        /// AbstractBackupPlan builds.
        /// </summary>
        private string jobName;
        #endregion private fields

        #region ctor
        public BackupPlanReference(String jobId, String jobName)
            :base(jobId)
        {
            if (jobName == null)
            {
                throw new ArgumentNullException("jobName");
            }

            // Whitespace-only names pass; only null and the empty string are rejected.
            if (jobName == String.Empty)
            {
                throw new ArgumentException("jobName");
            }

            this.jobName = jobName;
        }
        #endregion ctor


        #region public properties
        public string JobName
        {
            get
            {
                return jobName;
            }
        }

        public override Guid VaultJobId
        {
            get { throw new NotImplementedException("Backup plan does not exists on vault"); }
        }
        #endregion public properties
    }
}
