/*
 * Maps an agent group between its dto form and a business object with typed level and group-type
 * fields. The constructor parses the level string and casts the integer type id.
 * ToDataTransferObject reverses this, writing the level as its enum name and the type as its
 * integer, so a round trip keeps the type id and any level that parsed.
 */
using System;

using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Utility;

using Constants = TalviVel.Utility.Constants;

namespace TalviVel.UI.Shared.Business.Agents
{
    public class AgentGroupInfo
    {
        public AgentGroupInfo()
        {
        }

        public AgentGroupInfo(AgentGroupDto dto)
        {
            AgentGroupId = dto.AgentGroupId;
            Name = dto.Name;
            Description = dto.Description;
            OwnerId = dto.OwnerId;
            // An AgentGroupLevel that does not parse falls back to USER, the narrowest level,
            // instead of failing.
            AgentGroupLevel = EnumParser.Parse(dto.AgentGroupLevel, Constants.AgentGroupLevel.USER);
            // The cast does no range check: a type id with no matching AgentGroupTypes member is
            // kept as that number and written back unchanged.
            AgentGroupType = (Constants.AgentGroupTypes) dto.AgentGroupTypeId;
            ParentGroupId = dto.ParentGroupId;
        }

        public Guid AgentGroupId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Guid OwnerId { get; set; }

        public Constants.AgentGroupLevel AgentGroupLevel { get; set; }

        public Constants.AgentGroupTypes AgentGroupType { get; set; }

        public Guid ParentGroupId { get; set; }

        public AgentGroupDto ToDataTransferObject()
        {
            return new AgentGroupDto
                   {
                       AgentGroupId = AgentGroupId,
                       Name = Name,
                       Description = Description,
                       OwnerId = OwnerId,
                       AgentGroupLevel = AgentGroupLevel.ToString(),
                       AgentGroupTypeId = (int) AgentGroupType,
                       ParentGroupId = ParentGroupId
            };
        }
    }
}
