using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ISaveUserVaultProfilesCommand
    {
        void Execute(Guid userId, IEnumerable<Guid> vaultProfileIds);
    }
}
