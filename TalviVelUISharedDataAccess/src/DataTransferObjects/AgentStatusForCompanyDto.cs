/*
 * Carries per-company agent health counts for status summaries, built either from a data reader
 * row or from explicit values. Every value except ParentCompanyName has a private setter, so it is
 * fixed once a constructor has run. The parameterless constructor leaves the counts at zero and
 * the names null.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;
    using System.Data;

    using TalviVel.UI.Shared.DataAccess.Helpers;

    public class AgentStatusForCompanyDto
    {
        public string CompanyName { get; private set; }

        public Guid CompanyId { get; private set; }

        public int AgentWithFailure { get; private set; }

        public int AgentWithError { get; private set; }

        public int AgentWithMissedBackup { get; private set; }

        public int AgentWithDeferredBackup { get; private set; }

        public int OnlineAgentCount { get; private set; }

        public int AgentCount { get; private set; }

        public string ParentCompanyName { get; set; }

        public AgentStatusForCompanyDto()
        {
        }

        /// <summary>
        /// CompanyId and CompanyName use direct casts, so those columns must be non-null.
        /// Convert.ToInt32 accepts any numeric column type, such as a bigint or decimal count, but
        /// throws InvalidCastException on DBNull.
        /// </summary>
        public AgentStatusForCompanyDto(IDataReader dataReader)
        {
            this.CompanyId = (Guid)dataReader["CompanyId"];
            this.CompanyName = (string)dataReader["CompanyName"];
            this.AgentWithFailure = Convert.ToInt32(dataReader["AgentWithFailure"]);
            this.AgentWithError = Convert.ToInt32(dataReader["AgentWithError"]);
            this.AgentWithMissedBackup = Convert.ToInt32(dataReader["AgentWithMissedBackup"]);
            this.AgentWithDeferredBackup = Convert.ToInt32(dataReader["AgentWithDeferredBackup"]);
            this.OnlineAgentCount = Convert.ToInt32(dataReader["OnlineAgentCount"]);
            this.AgentCount = Convert.ToInt32(dataReader["AgentCount"]);
            this.ParentCompanyName = SqlHelper.GetString(dataReader, "ParentCompanyName");
        }

        /// <summary>
        /// Mind the argument order: agentCount comes before onlineAgent, the reverse of the
        /// property order. Example: (id, name, 1, 0, 2, 0, 10, 7, parent) gives AgentCount 10 and
        /// OnlineAgentCount 7, with AgentWithMissedBackup 2.
        /// </summary>
        public AgentStatusForCompanyDto(
            Guid companyId,
            string companyname,
            int failures,
            int errors,
            int missedBackups,
            int deferredBackups,
            int agentCount,
            int onlineAgent,
            string parentCompanyName)
        {
            this.CompanyId = companyId;
            this.CompanyName = companyname;
            this.AgentWithFailure = failures;
            this.AgentWithError = errors;
            this.AgentWithMissedBackup = missedBackups;
            this.AgentWithDeferredBackup = deferredBackups;
            this.AgentCount = agentCount;
            this.OnlineAgentCount = onlineAgent;
            this.ParentCompanyName = parentCompanyName;
        }
    }
}
