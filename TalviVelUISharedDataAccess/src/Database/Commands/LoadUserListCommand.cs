using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Loads all users, or those of one company, each as LoadUserCommand loads a user.
    /// </summary>
    internal class LoadUserListCommand : ILoadUserListCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadUserListCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public ICollection<UserDto> Execute()
        {
            return this.LoadUsers(null);
        }

        public ICollection<UserDto> Execute(Guid companyId)
        {
            return this.LoadUsers(companyId);
        }

        private ICollection<UserDto> LoadUsers(Guid? companyId)
        {
            List<Guid> userIds;
            using (var dataContextAccess = this.databaseFactory.GetUserManagementDataContext())
            {
                userIds = dataContextAccess.GetTable<User>().Where(u => companyId == null || u.CompanyID == companyId).Select(u => u.UserID).ToList();
            }

            var loadUser = new LoadUserCommand(this.databaseFactory);
            return userIds.Select(loadUser.Execute).Where(user => user != null).ToList();
        }
    }
}
