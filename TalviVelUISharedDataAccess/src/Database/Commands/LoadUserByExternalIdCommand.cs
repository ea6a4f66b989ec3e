using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Loads the user with the given external user id as LoadUserCommand loads a user; null when
    /// there is none.
    /// </summary>
    internal class LoadUserByExternalIdCommand : ILoadUserByExternalIdCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadUserByExternalIdCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public UserDto Execute(string externalUserId)
        {
            Guid? userId;
            using (var dataContextAccess = this.databaseFactory.GetUserManagementDataContext())
            {
                userId = dataContextAccess.GetTable<User>().Where(u => u.ExternalUserID == externalUserId).Select(u => (Guid?)u.UserID).FirstOrDefault();
            }

            return userId.HasValue ? new LoadUserCommand(this.databaseFactory).Execute(userId.Value) : null;
        }
    }
}
