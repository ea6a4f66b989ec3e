/*
 * Returns the IDs of every Company whose name equals the given name, read through a LINQ data
 * context that is disposed on return.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.UserManagementCommands
{
    public class GetCompanyIdsByCompanyNameCommand
    {
        private readonly IUserManagementDatabase userManagementDb;

        #region Constants

        internal const string SelectCompanyIdsByCompanyName = "SELECT CompanyId FROM [UserManagement].[dbo].[Company] WHERE CompanyName = @CompanyName";

        #endregion

        #region Constructor

        internal GetCompanyIdsByCompanyNameCommand(IUserManagementDatabase userManagementDatabase)
        {
            if (userManagementDatabase == null)
            {
                throw new ArgumentNullException("userManagementDatabase");
            }
            userManagementDb = userManagementDatabase;
        }

        #endregion

        #region Methods

        internal List<Guid> Execute(string companyName)
        {
            using (var dataContextAccess = userManagementDb.GetDataContext())
            {
                // ToList runs the query inside the using block, so the list is complete before the
                // context goes away. No match gives an empty list, and a shared name returns one
                // ID per company.
                return dataContextAccess.GetTable<Linq.Company>().Where(c => c.CompanyName == companyName).Select(company => company.CompanyID).ToList();
            }
        }
        #endregion
    }
}
