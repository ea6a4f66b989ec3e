namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System;

    public interface ISaveEnvironmentCommand
    {
        void Execute( Guid agentId, Guid environmentId, string address, string fqdn, string usernameAndDomain, bool isCluster, short osMajorVersion, short osMinorVersion, string osType, string osVersion);
        void ValidateEnvironmentIdAndAddress(Guid agentId, string environmentId, string address);
    }
}
