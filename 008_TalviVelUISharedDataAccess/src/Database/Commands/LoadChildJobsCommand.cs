#region USING DIRECTIVES

using System;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Utility.Constants;
using static System.String;

#endregion

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Holds only the database factory; it exposes no query of its own, and the constructor still
    /// rejects a null factory.
    /// </summary>
    public class LoadChildJobsCommand : ILoadChildJobsCommand
    {
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// Throws ArgumentNullException at construction so a missing factory fails here and not at
        /// first use.
        /// </summary>
        public LoadChildJobsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }
    }
}
