using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    using System.Data;

    /// <summary>
    /// Provides functionality for AgentUpgradeEvent retrieval
    /// </summary>
    public class GetAgentUpgradeEventsCommand : IGetAgentUpgradeEventsCommand
    {
        /// <summary>
        /// Basic select query.
        /// </summary>
        private const string selectEventsQuery =
                                          @"select aue.AgentUpgradeEventId
                                            , aue.AgentId
                                            , aue.EventType
                                            , aue.DateTime
                                            , aue.OldVersion
                                            , aue.NewVersion
                                            , aue.BrandName
                                            , aue.agentID
                                            , a.CompanyId
                                            , a.AgentName
                                            from [AgentUpgradeEvent] aue 
                                            inner join [Agent] a on aue.AgentId = a.AgentId";

        /// <summary>
        /// Company filter clause.
        /// </summary>
        private const string companyFilterClause = @"a.CompanyId in (select distinct * from udfParseString(@companyids, ','))";

        /// <summary>
        /// Date filter clause.
        /// </summary>
        private const string dateFilterClause = @"cast(cast(datepart(year, switchoffset(datetime, '+00:00')) as char(4)) + '-'+ cast(datepart(month, switchoffset(datetime, '+00:00')) as char(2)) +'-'+ cast(datepart(day, switchoffset(datetime, '+00:00')) as char(2)) as datetimeoffset(7))
                                          > 
                                          cast(cast(datepart(year, switchoffset(@afterdate, '+00:00')) as char(4)) + '-'+ cast(datepart(month, switchoffset(@afterdate, '+00:00')) as char(2)) +'-'+ cast(datepart(day, switchoffset(@afterdate, '+00:00')) as char(2)) as datetimeoffset(7))";

        
        private readonly IDatabaseFactory databaseFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetAgentUpgradeEventsCommand" /> class.
        /// </summary>
        /// <param name="databaseFactory">The database factory.</param>
        /// <exception cref="System.ArgumentNullException">databaseFactory</exception>
        public GetAgentUpgradeEventsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Gets or sets the company ids.
        /// </summary>
        public IEnumerable<Guid> CompanyIds
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the after date.
        /// </summary>
        public DateTimeOffset AfterDate
        {
            get;
            set;
        }

        /// <summary>
        /// Executes the command against the database context.
        /// </summary>
        /// <returns>Returns a list of AgentUpgradeEventDtos</returns>
        public IList<AgentUpgradeEventDto> Execute()
        {
            var result = new List<AgentUpgradeEventDto>();
            using (var conn = this.databaseFactory.GetDbConnection())
            {
                conn.Open();
                using (var sql = conn.CreateCommand())
                {
                    var queryString = new StringBuilder(selectEventsQuery);
                    var hasFilters = false;
                    // An empty or null list means no company filter at all, returning events for
                    // every company.
                    if (this.CompanyIds != null && this.CompanyIds.Any())
                    {
                        queryString.AppendFormat(" where {0}", companyFilterClause);
                        // Ids are sent as one comma-joined string split server side by
                        // udfParseString, e.g. two ids become "id1,id2".
                        sql.Parameters.Add(new SqlParameter("@companyids", string.Join(",", this.CompanyIds.Select(cid => cid.ToString()).ToArray())));
                        hasFilters = true;
                    }

                    // The default AfterDate of MinValue disables the date filter.
                    if (this.AfterDate > DateTimeOffset.MinValue)
                    {
                        // The keyword depends on whether the company clause was already added, so
                        // the two filters combine with AND.
                        var clause = hasFilters ? " and {0}" : " where {0}";
                        // Both sides are cut to their UTC calendar date, so only events on a UTC
                        // day strictly after the after date's UTC day match; an event later on
                        // that same day is excluded.
                        queryString.AppendFormat(clause, dateFilterClause);
                        sql.Parameters.Add(new SqlParameter("@afterdate", this.AfterDate));
                        hasFilters = true;
                    }

                    sql.CommandText = queryString.ToString();
                    using (var reader = sql.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Rows are mapped by the DTO's reader constructor and returned in
                            // whatever order the server produces, as the query has no ORDER BY.
                            result.Add(new AgentUpgradeEventDto(reader));
                        }
                    }
                }
            }

            return result;
        }
    }
}
