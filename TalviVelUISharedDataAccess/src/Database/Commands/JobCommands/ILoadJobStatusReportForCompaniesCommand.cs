using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    public interface ILoadJobStatusReportForCompaniesCommand
    {
        List<JobStatusReportEntryDto> Execute(List<Guid> companyIds, long reportingPeriodInMinutes, bool excludeSuccessfulEntries);
    }
}
