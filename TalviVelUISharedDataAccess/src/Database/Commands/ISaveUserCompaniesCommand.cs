namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System;
    using System.Collections.Generic;

    public interface ISaveUserCompaniesCommand
    {
        void Execute(Guid userId, List<Guid> companyIds);
    }
}
