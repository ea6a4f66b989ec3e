/*
 * Marks one custom command as expired by setting its LastCacheUpdate to null, and throws a
 * DataAccessException when the id matches no command.
 */
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
    public class ExpireCustomCommandCommand : IExpireCustomCommandCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public ExpireCustomCommandCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new System.ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        public void Execute(System.Guid customCommandId)
        {
            using (var dataContext = databaseFactory.GetDataContext())
            {
                var customCommand = dataContext.GetTable<DataAccess.Linq.CustomCommand>().Where(ccs => ccs.CustomCommandId == customCommandId).SingleOrDefault();

                if (customCommand != null)
                {
                    // The change is only tracked on the loaded entity until SubmitChanges below
                    // writes it.
                    customCommand.LastCacheUpdate = null;
                }
                else
                {
                    // Throwing here also skips SubmitChanges, so nothing is written for an unknown
                    // id.
                    throw new DataAccessException(DataAccessException.ReasonType.CustomCommandDoesNotExist);
                }

                dataContext.DataContext.SubmitChanges();
            }
        }
    }
}
