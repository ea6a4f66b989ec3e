/*
 * Moves a set of agents to another company and removes every UserAgent link for those agents, all
 * in one transaction. Agents are loaded and their companyID is changed in memory, and the links
 * are queued for deletion. A single SubmitChanges then writes both changes, and scope.Complete
 * commits them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
  public class MoveAgentsToAnotherCompanyCommand : IMoveAgentsToAnotherCompanyCommand
  {
    private IDatabaseFactory databaseFactory;

    public MoveAgentsToAnotherCompanyCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public virtual void Execute(IEnumerable<Guid> agentIds, Guid companyId)
    {
      using (IDataContextAccess dataContextAccess = databaseFactory.GetDataContext())
      {
        using (TransactionScope scope = new TransactionScope())
        {
          // Update list of agents with new company id
          IList<Linq.Agent> agentList =
            dataContextAccess.GetTable<Linq.Agent>().Where(a => agentIds.Contains(a.agentID)).ToList();
          // Ids with no matching agent are skipped without error. An empty id list leaves nothing
          // to update or delete.
          foreach (Linq.Agent agent in agentList)
          {
            agent.companyID = companyId;
          }

          // Delete the physical user-agent relationships.
          IQueryable<UserAgent> userAgentsForAgents = dataContextAccess.GetTable<UserAgent>().Where(ua => agentIds.Contains(ua.AgentID));
          var userAgentTable = dataContextAccess.GetTableForModification<UserAgent>();
          // Enumerating the query here runs it. Each link is queued on the table from
          // GetTableForModification and is written only by SubmitChanges below.
          foreach (UserAgent userAgent in userAgentsForAgents)
          {
            userAgentTable.DeleteOnSubmit(userAgent);
          }

          dataContextAccess.DataContext.SubmitChanges();

          // Without Complete, disposing the scope rolls back both the company change and the
          // deletions, for example when SubmitChanges throws.
          scope.Complete();
        }
      }
    }
  }
}
