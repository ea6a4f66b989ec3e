using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Makes the given companies children of the parent company.
    /// </summary>
    public class AssignChildCompaniesCommand : IAssignChildCompaniesCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public AssignChildCompaniesCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(Guid parentCompanyId, List<Guid> childCompaniesIds)
        {
            using (var dataContextAccess = this.databaseFactory.GetUserManagementDataContext())
            {
                foreach (var company in dataContextAccess.GetTable<Company>().Where(c => childCompaniesIds.Contains(c.CompanyID)))
                {
                    company.ParentCompanyID = parentCompanyId;
                }

                dataContextAccess.DataContext.SubmitChanges();
            }
        }
    }
}
