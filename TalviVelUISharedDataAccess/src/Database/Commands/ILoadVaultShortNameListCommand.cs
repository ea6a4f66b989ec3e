using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ILoadVaultShortNameListCommand
    {
        List<string> Execute(List<Guid> companyIds);
    }
}
