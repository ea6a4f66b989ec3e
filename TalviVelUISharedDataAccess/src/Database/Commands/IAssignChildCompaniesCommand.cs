using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IAssignChildCompaniesCommand
    {
        void Execute(Guid parentCompanyId, List<Guid> childCompaniesIds);
    }
}
