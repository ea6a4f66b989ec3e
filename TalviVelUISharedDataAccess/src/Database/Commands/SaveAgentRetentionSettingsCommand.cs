/*
 * Saves agent retention settings received as SOAP data into the database, inserting a new record
 * when the given settings ID is zero and otherwise updating the record with that ID. Both paths
 * share one helper that copies the day and copy counts and stamps the cache-update time, and each
 * path submits its changes once.
 */
using System;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
  public class SaveAgentRetentionSettingsCommand : ISaveAgentRetentionSettingsCommand
  {
    private IDatabaseFactory databaseFactory;

    public SaveAgentRetentionSettingsCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public void Execute(RetentionSettings soapRetentionSettings, Guid agentId, uint agentRetentionSettingsId)
    {
      using (var access = databaseFactory.GetDataContext())
      {
        var db = access.DataContext;

        if (agentRetentionSettingsId == 0)
        {
          // Add a new Agent Retention Settings record.

          var retentionSettings = new AgentRetentionSetting();
          // The name is written only on insert; an update keeps the stored name.
          retentionSettings.Name = soapRetentionSettings.name;

          SetAgentRetentionSettingsValues(
            ref retentionSettings,
            soapRetentionSettings);

          // CreatedOn is also stamped only on insert, in UTC.
          retentionSettings.CreatedOn = DateTime.Now.ToUniversalTime();

          access
            .GetTableForModification<AgentRetentionSetting>()
            .InsertOnSubmit(retentionSettings);

          db.SubmitChanges();
        }
        else
        {
          // Modify an existing Agent Retention Settings record

          var retentionSettings =
            access
              .GetTable<AgentRetentionSetting>()
              .Where(ar => ar.AgentRetentionSettingsId == agentRetentionSettingsId)
              .First();

          // First above throws if no record has this ID, before anything is changed.
          SetAgentRetentionSettingsValues(
            ref retentionSettings,
            soapRetentionSettings);

          db.SubmitChanges();
        }
      }
    }

    private void SetAgentRetentionSettingsValues(ref AgentRetentionSetting retentionSettings, RetentionSettings soapRetentionSettings)
    {
      // The casts narrow the SOAP values to short, so counts beyond the short range don't fit.
      retentionSettings.ArchiveDays = (short)soapRetentionSettings.archiveDays;
      retentionSettings.OnlineCopies = (short)soapRetentionSettings.onlineCopies;
      retentionSettings.OnlineDays = (short)soapRetentionSettings.onlineDays;
      retentionSettings.LastCacheUpdate = System.DateTime.Now.ToUniversalTime();
    }
  }
}
