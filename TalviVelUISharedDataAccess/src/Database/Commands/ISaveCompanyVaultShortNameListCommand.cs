using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ISaveCompanyVaultShortNameListCommand
    {
        IEnumerable<string> Execute(Guid companyId, List<string> vaultShortNames);
    }
}
