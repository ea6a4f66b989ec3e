namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System;
    using DataTransferObjects;

    public interface ISaveCompanyCommand
    {
        Guid Execute(CompanyDto company);
    }
}
