/*
 * Holds a custom command to run on an agent, with its schedule entries, and converts it to and
 * from the data-layer DTO. The DTO constructor copies each field and wraps every schedule DTO in a
 * CustomCommandScheduleEntry. ToDto runs Validate first, so an invalid command throws instead of
 * producing a DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Jobs.Schedule;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.CustomCommands
{
    public class CustomCommand
    {
        public Guid CommandId { get; set; }
        public Guid AgentId { get; set; }
        public List<CustomCommandScheduleEntry> Schedules { get; set; }
        public string FileToExecute { get; set; }
        public string Signature { get; set; }

        /// <summary>
        /// A new command starts with one default schedule entry rather than an empty list.
        /// </summary>
        public CustomCommand()
        {
            Schedules = new List<CustomCommandScheduleEntry>{new CustomCommandScheduleEntry()};
        }

        public CustomCommand(CustomCommandDto command)
        {
            AgentId = command.AgentId;
            CommandId = command.CommandId;
            FileToExecute = command.FileToExecute;
            Signature = command.Signature;
            Schedules = command.Schedules.Select(s => new CustomCommandScheduleEntry(s)).ToList();
        }

        /// <summary>
        /// The checks run in this order: at least one schedule, then each schedule's own rules and
        /// a unique Priority, then FileToExecute, then AgentId. The first failure throws. CommandId
        /// and Signature are not checked.
        /// </summary>
        public void Validate()
        {
            if(Schedules == null || Schedules.Count == 0)
            {
                throw new ScheduleEntryBusinessException(ScheduleEntryBusinessException.ReasonType.SelectionRequired);
            }

            // This query is lazy and runs again for each schedule. With priorities 1, 2, 1, the
            // first entry counts two matches and DuplicatePriorityValue is thrown. Each schedule's
            // own Validate runs before its duplicate check.
            var priorities = Schedules.Select(s => s.Priority);

            foreach (var schedule in Schedules)
            {
                schedule.Validate();

                if(priorities.Count(p => p == schedule.Priority) > 1)
                {
                    throw new ScheduleEntryBusinessException(ScheduleEntryBusinessException.ReasonType.DuplicatePriorityValue);
                }
            }

            if(string.IsNullOrEmpty(FileToExecute))
            {
                throw new CustomCommandBusinessException(CustomCommandBusinessException.ReasonType.NoFileToExecuteSpecified);
            }

            if(AgentId == Guid.Empty)
            {
                throw new CustomCommandBusinessException(CustomCommandBusinessException.ReasonType.AgentIdNotSpecified);
            }
        }

        //Note: validation is required before converting
        internal CustomCommandDto ToDto()
        {
            Validate();

            var dto = new CustomCommandDto();

            dto.AgentId = AgentId;
            dto.CommandId = CommandId;
            dto.FileToExecute = FileToExecute;
            dto.Signature = Signature;
            dto.Schedules = new List<CustomCommandScheduleEntryDto>();

            Schedules.ForEach(se => dto.Schedules.Add(se.ToDto()));

            return dto;
        }
    }
}
