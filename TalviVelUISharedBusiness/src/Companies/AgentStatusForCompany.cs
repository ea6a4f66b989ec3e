/*
 * Holds one company's agent status counts: failures, errors, missed and deferred backups, online
 * agents and total agents, along with the company's id, name and parent company name. Every
 * property has a private setter, so values come only from a constructor. The DTO constructor
 * copies each DTO field one to one, the internal constructor takes them as arguments, and the
 * parameterless constructor leaves defaults: null names, Guid.Empty and zero counts.
 */
using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.Companies
{
  [Serializable]
  public class AgentStatusForCompany
  {
    public string CompanyName { get; private set; }
    public Guid CompanyId { get; private set; }
    public int  AgentWithFailure
    {
      get; private set;
    }
    public int AgentWithError
    {
      get; private set;
    }
    public int AgentWithMissedBackup
    {
      get; private set;
    }
    public int AgentWithDeferredBackup
    {
      get; private set;
    }
    public int OnlineAgentCount
    {
	  get; private set;
    }
    public int AgentCount
    {
      get; private set;
    }
    public string ParentCompanyName
    {
      get; private set;
    }

    public AgentStatusForCompany()
    {}

    /// <summary>
    /// Rejects a null DTO up front with ArgumentNullException instead of failing on the first field
    /// read.
    /// </summary>
    public AgentStatusForCompany(AgentStatusForCompanyDto agentStatusForCompanyDto)
    {
      if(agentStatusForCompanyDto == null)
      {
        throw new ArgumentNullException("agentStatusForCompanyDto");
      }
      CompanyId = agentStatusForCompanyDto.CompanyId;
      CompanyName = agentStatusForCompanyDto.CompanyName;
      AgentWithFailure = agentStatusForCompanyDto.AgentWithFailure;
      AgentWithError = agentStatusForCompanyDto.AgentWithError;
      AgentWithMissedBackup = agentStatusForCompanyDto.AgentWithMissedBackup;
      AgentWithDeferredBackup = agentStatusForCompanyDto.AgentWithDeferredBackup;
      AgentCount = agentStatusForCompanyDto.AgentCount;
      OnlineAgentCount = agentStatusForCompanyDto.OnlineAgentCount;
      ParentCompanyName = agentStatusForCompanyDto.ParentCompanyName;
    }

    /// <summary>
    /// Argument order differs from property order: agentCount comes before onlineAgent, so
    /// positional callers must keep that order.
    /// </summary>
    internal AgentStatusForCompany
    (Guid companyId, string companyName, int failures, int errors, int missedBackups, int deferredBackups, int agentCount, int onlineAgent, string parentCompanyName)
    {
      CompanyId = companyId;
      CompanyName = companyName;
      AgentWithFailure = failures;
      AgentWithError = errors;
      AgentWithMissedBackup = missedBackups;
      AgentWithDeferredBackup = deferredBackups;
      AgentCount = agentCount;
      OnlineAgentCount = onlineAgent;
      ParentCompanyName = parentCompanyName;
    }
  }
}
