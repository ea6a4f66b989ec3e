/*
 * Confirms that a job schedule with the given identifier exists, using a data context from the
 * injected factory that is disposed before returning.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class ValidateJobScheduleCommand : IValidateJobScheduleCommand
    {
        #region Fields

        private IDatabaseFactory databaseFactory;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="databaseFactory">Database Factory.</param>
        public ValidateJobScheduleCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        #endregion

        #region IValidateJobScheduleCommand Members

        /// <summary>
        /// Determine job schedule is valid
        /// </summary>
        /// <param name="identifier">Identifier</param>
        /// <returns>Valid or invalid depending if a schedule with the specified identifier exists.</returns>
        public bool Execute(string identifier)
        {
            // Never returned as false: the only path that sets false throws right after, so a
            // caller sees either true or a DataAccessException.
            bool result = true;

            using (var dataContextAccess = databaseFactory.GetDataContext())
            {
                //verify that the job schedule exists
                if (string.IsNullOrEmpty(dataContextAccess
                    .GetTable<JobSchedule>()
                    .Where(jobSchedule => jobSchedule.Identifier == identifier)
                    .Select((jobSchedule) => jobSchedule.Identifier).SingleOrDefault()))
                {
                    // A stored schedule whose Identifier is an empty string counts as missing too,
                    // and SingleOrDefault throws rather than returns when two schedules share the
                    // identifier.
                    result = false;
                    throw new DataAccessException(DataAccessException.ReasonType.JobScheduleDoesNotExist);
                }
            }

            return result;
        }

        #endregion
    }
}
