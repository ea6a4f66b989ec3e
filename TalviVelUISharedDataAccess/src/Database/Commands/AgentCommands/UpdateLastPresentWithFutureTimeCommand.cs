using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
  public class UpdateLastPresentWithFutureTimeCommand
  {
    private readonly IDatabaseFactory databaseFactory;

    public UpdateLastPresentWithFutureTimeCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    /// <summary>
    /// The GetAgentStateCommand does a lot of fancy logic to determine an agent's status
    /// based on its last presence. Ad-hoc agent upgrades depend on an agent being online, but
    /// when an agent is in the process of upgrading its last presence isn't updated in 
    /// the DB because it can't talk to Maestro. This updates the last presence with a time that
    /// is far enough in the future to make the agent appear online.
    /// </summary>
    /// <param name="agentId"></param>
    /// <param name="secondsInFuture"></param>
    public void Execute(Guid agentId, int secondsInFuture)
    {
      using (var dataContextAccess = databaseFactory.GetDataContext())
      {
        // Single throws when the agent has no presence row. The time comes from the web server's
        // UTC clock, not the database's GETUTCDATE. For example, secondsInFuture 600 keeps the
        // agent inside the 30-minute online window until 40 minutes from now.
        var agentPresence = dataContextAccess.GetTable<AgentPresence>().Where(p => p.AgentID == agentId).Single();
        agentPresence.LastPresent = DateTime.UtcNow.AddSeconds(secondsInFuture);
        dataContextAccess.DataContext.SubmitChanges();
      }
    }
  }
}
