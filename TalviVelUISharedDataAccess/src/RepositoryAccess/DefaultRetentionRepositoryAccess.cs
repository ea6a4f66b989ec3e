/*
 * Reads, creates, updates and deletes default retention settings, converting between
 * DefaultRetentions rows and AgentRetentionSettingsDto objects. Each public operation opens its
 * own data context from the factory and submits at once. SaveDefaultRetention chooses insert or
 * update from the DTO id, where 0 means a new record.
 */
namespace TalviVel.UI.Shared.DataAccess.RepositoryAccess
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Database;
    using DataTransferObjects;
    using Linq;
    using Logging;

    public class DefaultRetentionRepositoryAccess : IDefaultRetentionRepositoryAccess
    {
        private IDatabaseFactory databaseFactory;

        public DefaultRetentionRepositoryAccess(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
                throw new NullReferenceException("databaseFactory");

            this.databaseFactory = databaseFactory;
        }

        public List<AgentRetentionSettingsDto> GetDefaultRetentions()
        {
            using (var context = this.databaseFactory.GetDataContext())
            {
                // The inner ToList loads the whole table before projection, so the mapping runs in
                // memory. The outer ToList finishes inside the using block, before the context is
                // disposed. An empty table gives an empty list.
                return (from retention in context.GetTable<DefaultRetentions>().Select(retention => retention).ToList()
                        select new AgentRetentionSettingsDto()
                        {
                            defaultRetentionId = retention.DefaultRetentionId,
                            archiveDays = retention.ArchiveDays,
                            name = retention.Name,
                            onlineCopies = retention.OnlineCopies,
                            onlineDays = retention.OnlineDays,
                            retentionType = retention.RetentionType
                        }).ToList();
            }
        }

        /// <summary>
        /// Example: id 0 inserts and returns the DTO with its new id. Id 5 updates row 5, and
        /// throws ArgumentException if that row doesn't exist.
        /// </summary>
        public AgentRetentionSettingsDto SaveDefaultRetention(AgentRetentionSettingsDto retention)
        {
            return retention.defaultRetentionId == 0 ? this.SaveNewRetention(retention) : this.UpdateExistingRetention(retention);
        }

        public void DeleteDefaultRetention(int defaultRetentionId)
        {
            using (var context = this.databaseFactory.GetDataContext())
            {
                // SingleOrDefault also throws if more than one row has the id. A missing id is
                // logged and throws ArgumentException, so nothing is deleted.
                var existingRetention = context.GetTable<DefaultRetentions>().Where(defaultRetentions => defaultRetentions.DefaultRetentionId == defaultRetentionId).SingleOrDefault();
                if (existingRetention == null)
                {
                    LogManager.Logger.Error(string.Format("Requested deletion of default retention with ID = {0}; it doesn't exist in the database.", defaultRetentionId));
                    throw new ArgumentException("DefaultRetentionId");
                }

                context.GetTableForModification<DefaultRetentions>().DeleteOnSubmit(existingRetention);
                context.DataContext.SubmitChanges();
            }
        }

        private AgentRetentionSettingsDto SaveNewRetention(AgentRetentionSettingsDto retention)
        {
            using (var context = this.databaseFactory.GetDataContext())
            {
                var newRetention = new DefaultRetentions()
                {
                    ArchiveDays = retention.archiveDays,
                    Name = retention.name,
                    OnlineCopies = retention.onlineCopies,
                    OnlineDays = retention.onlineDays,
                    RetentionType = retention.retentionType
                };

                context.GetTableForModification<DefaultRetentions>().InsertOnSubmit(newRetention);
                context.DataContext.SubmitChanges();
                // After SubmitChanges the entity holds the key assigned by the insert. That key is
                // copied into the DTO that was passed in, and the same DTO is returned.
                retention.defaultRetentionId = newRetention.DefaultRetentionId;
                return retention;
            }
        }

        private AgentRetentionSettingsDto UpdateExistingRetention(AgentRetentionSettingsDto retention)
        {
            using (var context = this.databaseFactory.GetDataContext())
            {
                var existingRetention = context.GetTable<DefaultRetentions>().Where(defaultRetentions => defaultRetentions.DefaultRetentionId == retention.defaultRetentionId).SingleOrDefault();
                if (existingRetention == null)
                {
                    LogManager.Logger.Error(string.Format("Requested update of default retention with ID = {0}; it doesn't exist in the database.", retention.defaultRetentionId));
                    throw new ArgumentException("DefaultRetentionId");
                }

                // RetentionType is not copied, so an existing record keeps its type whatever the
                // DTO says. The returned object is the input DTO, not a re-read of the row.
                existingRetention.Name = retention.name;
                existingRetention.ArchiveDays = retention.archiveDays;
                existingRetention.OnlineCopies = retention.onlineCopies;
                existingRetention.OnlineDays = retention.onlineDays;
                context.DataContext.SubmitChanges();
                return retention;
            }
        }
    }
}
