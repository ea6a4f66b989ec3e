/*
 * Loads company-level agent groups of type 2 owned by any of the given companies through LINQ
 * queries on one data context, querying the ids in chunks and concatenating the results into a
 * list of DTOs.
 */
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentGroupCommands
{
    public class LoadAgentGroupListByCompanyIdsCommand : ILoadAgentGroupListByCompanyIdsCommand
    {
        /// <summary>
        /// Upper bound on how many company ids go into one query's Contains list.
        /// </summary>
        private const int companyIdsPerCall = 500;
        private IDatabaseFactory databaseFactory;

        public LoadAgentGroupListByCompanyIdsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new System.ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        public List<AgentGroupDto> Execute(List<System.Guid> companyIds)
        {
            using (var dataContext = databaseFactory.GetDataContext())
            {
                var result = new List<AgentGroupDto>();
                // Walks the list in steps of 500: 1200 ids give offsets 0, 500 and 1000 and chunks
                // of 500, 500 and 200; an empty list runs no query and returns an empty list.
                for (int companyIdSetter = 0; companyIdSetter < companyIds.Count; companyIdSetter += companyIdsPerCall)
                {
                    var companyIdSubSet = companyIds.Skip(companyIdSetter).Take(companyIdsPerCall);
                    // If a chunk contains Guid.Empty, that chunk matches every company-level
                    // type-2 group whatever its owner; null owner, type and parent become
                    // Guid.Empty or 0 in the DTO.
                    var groups = dataContext.GetTable<TalviVel.UI.Shared.DataAccess.Linq.AgentGroup>()
                        .Where(grp => grp.AgentGroupLevel == "COMPANY" && grp.AgentGroupTypeID == 2 && (companyIdSubSet.Contains(grp.OwnerID.Value) || companyIdSubSet.Contains(System.Guid.Empty)))
                        .Select(grp => new AgentGroupDto
                        {
                            AgentGroupId = grp.AgentGroupID,
                            Name = grp.Name,
                            Description = grp.Description,
                            OwnerId = grp.OwnerID.HasValue ? grp.OwnerID.Value : System.Guid.Empty,
                            AgentGroupLevel = grp.AgentGroupLevel,
                            AgentGroupTypeId = grp.AgentGroupTypeID.HasValue ? grp.AgentGroupTypeID.Value : 0,
                            ParentGroupId = grp.ParentGroupID.HasValue ? grp.ParentGroupID.Value : System.Guid.Empty,
                        });
                    // Each chunk's rows are appended as they come, with no removal of groups an
                    // earlier chunk already returned.
                    result.AddRange(groups.ToList());
                }

                return result;
            }
        }
    }
}
