/*
 * Converts a backend auto-upgrade event into an AgentUpgradeEvent. The agent id string becomes a
 * Guid, the event's date-time text is parsed with its offset kept, and the upgrade status is
 * copied as the event type.
 */
using System;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility.Mapper;

namespace TalviVel.UI.Shared.DataAccess.Mappers
{
    class BansAutoUpgradeEventToAgentUpgradeEventMap : IMap<bans.AutoUpgradeEvent, AgentUpgradeEvent>
    {
        public void BuildMap(IMapperConfiguration<bans.AutoUpgradeEvent, AgentUpgradeEvent> configuration)
        {
            // new Guid throws on a null or badly formatted agentId, so unlike the date this field
            // has no fallback.
            configuration.ForMember(au => au.AgentId,
                bau => new Guid(bau.agentId)
            );

            configuration.ForMember(au => au.DateTime,
                bau => GetDateTime(bau)
            );

            configuration.ForMember(au => au.EventType,
                bau => bau.autoEventUpgradeStatus
            );
        }

        /// <summary>
        /// Falls back to the current UTC time when the text does not parse, so one malformed agent
        /// timestamp logs an error instead of failing the whole mapping.
        /// </summary>
        private static DateTimeOffset GetDateTime(bans.AutoUpgradeEvent bau)
        {
            DateTimeOffset offset;
            if (DateTimeOffset.TryParse(bau.DateTime.dateTime, out offset))
            {
                return offset;
            }

            LogManager.Logger.Error("Unable to parse agents local datetime with offset: '" + bau.DateTime.dateTime + "'.");

            return DateTimeOffset.UtcNow;
        }
    }
}
