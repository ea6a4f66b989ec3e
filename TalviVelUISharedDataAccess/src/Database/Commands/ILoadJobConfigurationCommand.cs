namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

    public interface ILoadJobConfigurationCommand
    {
        JobConfigDto Execute(int? jobSurrogateId, string jobId, Guid agentId, int maxValidityHoursForCache);
    }
}
