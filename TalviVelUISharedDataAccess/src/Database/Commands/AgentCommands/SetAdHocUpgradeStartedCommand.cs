/*
 * Sets or clears the AdHocUpgradeStarted flag of one agent and saves it through a data context
 * taken from the injected database.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
  /// <see cref="ISetAdHocUpgradeStartedCommand"/>
  public class SetAdHocUpgradeStartedCommand : ISetAdHocUpgradeStartedCommand
  {
    private readonly IWebCcDatabase webCcDatabase;

    public SetAdHocUpgradeStartedCommand(IWebCcDatabase webCcDatabase)
    {
      if (webCcDatabase == null) throw new ArgumentNullException("webCcDatabase");
      this.webCcDatabase = webCcDatabase;
    }

    public void Execute(Guid agentId, bool isAdHocUpgradeStarted)
    {
      using (var dataContextAccess = webCcDatabase.GetDataContext())
      {
        // SingleOrDefault throws if more than one agent has this ID. Zero matches reach the null
        // branch, which logs the ID and throws InvalidOperationException, so nothing is saved.
        var agent = dataContextAccess.GetTable<Linq.Agent>().SingleOrDefault(a => a.agentID == agentId);
        if (agent == null)
        {
          LogManager.Logger.Error(string.Format("Can't find an agent with ID {0}", agentId));
          throw new InvalidOperationException("agentId");
        }

        agent.AdHocUpgradeStarted = isAdHocUpgradeStarted;
        dataContextAccess.DataContext.SubmitChanges();
      }
    }
  }
}
