/*
 * Carries one server row read from a data reader, or an empty instance for callers to fill. The
 * reader constructor copies each column by name through SqlHelper, except LastUpdate, which is
 * cast directly. The reader must therefore be positioned on a row that contains every named
 * column.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;
    using System.Data;

    using TalviVel.UI.Shared.DataAccess.Helpers;

    public class AMPServerDto
    {
        public Guid AmpId { get; set; }

        public string Name { get; set; }

        public string ExternalHostName { get; set; }

        public string ExternalIpAddress { get; set; }

        public int ExternalPort { get; set; }

        public string InternalAddress { get; set; }

        public string Type { get; set; }

        public bool IsActive { get; set; }

        public int ConnectionCount { get; set; }

        public DateTime LastUpdate { get; set; }

        public AMPServerDto(IDataReader dataReader)
        {
            this.AmpId = SqlHelper.GetGuid(dataReader, "AmpId");
            this.Name = SqlHelper.GetString(dataReader, "Name");
            this.ExternalHostName = SqlHelper.GetString(dataReader, "ExternalHostName");
            this.ExternalIpAddress = SqlHelper.GetString(dataReader, "ExternalIpAddress");
            this.ExternalPort = SqlHelper.GetInt(dataReader, "ExternalPort");
            this.InternalAddress = SqlHelper.GetString(dataReader, "InternalAddress");
            this.Type = SqlHelper.GetString(dataReader, "Type");
            this.IsActive = SqlHelper.GetBoolean(dataReader, "IsActive");
            // ConnectionCount is read only for active servers. An inactive server always gets 0,
            // whatever the column holds.
            this.ConnectionCount = this.IsActive ? SqlHelper.GetInt(dataReader, "ConnectionCount") : 0;
            // A direct unboxing cast, unlike the other columns, so a DBNull here throws
            // InvalidCastException.
            this.LastUpdate = (DateTime)dataReader["LastUpdate"];
        }

        public AMPServerDto()
        {
        }
    }
}
