using System;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public interface IDeleteVaultProfileCommand
    {
        void Execute(Guid vaultProfileId);
    }
}
