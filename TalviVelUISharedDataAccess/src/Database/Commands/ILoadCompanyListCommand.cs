using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadCompanyListCommand
    {
        ICollection<CompanyDto> Execute(Guid userId);
    }
}
