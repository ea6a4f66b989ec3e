using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface ISaveVaultProfileCommand
    {
        Guid Execute(VaultProfileDto vaultProfileDto);
    }
}
