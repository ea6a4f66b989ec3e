/*
 * Returns the environments that belong to one coordinator agent, each paired with its credential
 * record, as flat DTOs. Execute opens a data context, joins Environment to Credential on
 * CredentialsId, copies fields from both rows into EnvironmentCredentialsDto with a nested
 * CredentialDto, and builds the list before the context is disposed.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
  public class LoadCoordinatorEnvironmentCredentialsCommand : ILoadCoordinatorEnvironmentCredentialsCommand
  {
    /// <summary>
    /// Required: the constructor rejects null, so Execute can use it without a check.
    /// </summary>
    private IDatabaseFactory databaseFactory;

    public LoadCoordinatorEnvironmentCredentialsCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public IList<EnvironmentCredentialsDto> Execute(Guid coordinatorId)
    {
      using (var dataContext = databaseFactory.GetDataContext())
      {
        // The SelectMany over a filtered Credential table works as an inner join, so an
        // environment whose CredentialsId has no Credential row is left out. A coordinator with no
        // environments yields an empty list. ToList runs inside the using block, so the rows are
        // read before the data context closes. LastUpdatedOn is filled from LastCacheUpdate.
        return dataContext.GetTable<Linq.Environment>().Where(environment => environment.Agent.agentID == coordinatorId).SelectMany(
          environment => dataContext.GetTable<Credential>().Where(c => c.CredentialsId == environment.CredentialsId),
          (environment, cred) => new {environment, cred}).Where(
            joined =>
            joined.cred.CredentialsId == joined.environment.CredentialsId).Select(
              joined =>
              new EnvironmentCredentialsDto
              {
                AgentSurrogateId =
                  joined.environment.AgentSurrogateID,
                Name = joined.environment.Name,
                EnvironmentId =
                  joined.environment.EnvironmentId,
                Credentials = new CredentialDto
                {
                  CredentialsId = joined.cred.CredentialsId,
                  CredentialConsumer =
                    joined.cred.CredentialConsumer,
                  CredentialMethod =
                    joined.cred.CredentialMethod,
                  Profile = joined.cred.Profile,
                  UserName = joined.cred.UserName,
                  Domain = joined.cred.Domain,
                  LastUpdatedOn = joined.cred.LastCacheUpdate
                }
              }).ToList<EnvironmentCredentialsDto>();
      }
    }
  }
}
