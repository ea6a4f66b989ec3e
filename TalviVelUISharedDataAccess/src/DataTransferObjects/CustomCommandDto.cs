/*
 * Holds one agent's custom command together with its schedule entries. The constructor starts
 * Schedules as an empty list, so callers can add entries without a null check.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;
    using System.Collections.Generic;

    public class CustomCommandDto
    {
        public CustomCommandDto()
        {
            this.Schedules = new List<CustomCommandScheduleEntryDto>();
        }

        public Guid AgentId { get; set; }

        public Guid CommandId { get; set; }

        public List<CustomCommandScheduleEntryDto> Schedules { get; set; }

        public string FileToExecute { get; set; }

        public string Signature { get; set; }

        public DateTime? LastCacheUpdate { get; set; }
    }
}
