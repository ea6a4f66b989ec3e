/*
 * Holds one agent upgrade event row. The parameterless constructor sets every field to an empty
 * value. The reader constructor reads each named column through SqlHelper, so null columns give
 * the same empties: an empty string, Guid.Empty or DateTimeOffset.MinValue. An object built either
 * way therefore never holds null strings.
 */
using TalviVel.UI.Shared.DataAccess.Helpers;
using System;
using System.Data;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class AgentUpgradeEventDto
    {
        public Guid AgentUpgradeEventId { get; set; }

        public Guid AgentId { get; set; }

        public string EventType { get; set; }

        public DateTimeOffset DateTime { get; set; }

        public string OldVersion { get; set; }

        public string NewVersion { get; set; }

        public string BrandName { get; set; }

        public Guid CompanyId { get; set; }

        public string AgentName { get; set; }

        public AgentUpgradeEventDto()
        {
            this.AgentUpgradeEventId = Guid.Empty;
            this.AgentId = Guid.Empty;
            this.EventType = string.Empty;
            this.DateTime = DateTimeOffset.MinValue;
            this.OldVersion = string.Empty;
            this.NewVersion = string.Empty;
            this.BrandName = string.Empty;
            this.CompanyId = Guid.Empty;
            this.AgentName = string.Empty;
        }

        /// <summary>
        /// The reader must be positioned on a row that has all nine named columns. A column of a
        /// different type, such as text for AgentId, throws InvalidCastException.
        /// </summary>
        public AgentUpgradeEventDto(IDataReader dataReader)
        {
            this.AgentUpgradeEventId = SqlHelper.GetGuid(dataReader, "AgentUpgradeEventId");
            this.AgentId = SqlHelper.GetGuid(dataReader, "AgentId");
            this.EventType = SqlHelper.GetString(dataReader, "EventType");
            this.DateTime = SqlHelper.GetDateTimeOffset(dataReader, "DateTime");
            this.OldVersion = SqlHelper.GetString(dataReader, "OldVersion");
            this.NewVersion = SqlHelper.GetString(dataReader, "NewVersion");
            this.BrandName = SqlHelper.GetString(dataReader, "BrandName");
            this.CompanyId = SqlHelper.GetGuid(dataReader, "CompanyId");
            this.AgentName = SqlHelper.GetString(dataReader, "AgentName");
        }
    }
}
