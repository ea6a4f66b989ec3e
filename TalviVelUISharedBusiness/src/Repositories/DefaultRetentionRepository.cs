/*
 * Validates retention templates and passes them to the retention repository access, which reads,
 * saves and deletes them. Each public method converts the access layer's records to Retention
 * objects. It rethrows DefaultRetentionsBusinessException unchanged and wraps any other exception
 * in one, with a reason for the operation that failed. Saving first chooses between the
 * new-template path and the update path by id. Both paths then go through one shared validation
 * routine before anything is written.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;
using System.Linq;

namespace TalviVel.UI.Shared.Business.Repositories
{
    /// <summary>
    /// Class for dealing with default retention repository.
    /// </summary>
    public class DefaultRetentionRepository : IDefaultRetentionRepository
    {
        /// <summary>
        /// Limits used by the save checks: the template count allowed before a new one is refused,
        /// the upper bound on archive days, online copies and online days, and the longest name.
        /// </summary>
        internal const int MaximumDefaultRetentions = 10;
        internal const int MaximumNumberOfDays = 9999;
        internal const int MaximumRetentionNameLength = 30;
        /// <summary>
        /// Allows 1 to 30 letters, digits, underscores or hyphens, so "Daily_30" passes while
        /// "Daily 30" or an empty name fails.
        /// </summary>
        internal static Regex RetentionNameRegex = new Regex(@"^[a-zA-Z0-9_-]{1,30}$");

        /// <summary>
        /// The access to the database.
        /// </summary>
        private IDefaultRetentionRepositoryAccess repositoryAccess;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultRetentionRepository" /> class.
        /// </summary>
        /// <param name="repositoryAccess">The repository access.</param>
        public DefaultRetentionRepository(
            IDefaultRetentionRepositoryAccess repositoryAccess)
        {
            if (repositoryAccess == null)
            {
                throw new ArgumentNullException("repositoryAccess");
            }

            this.repositoryAccess = repositoryAccess;
        }

        /// <summary>
        /// Gets the default retentions.
        /// </summary>
        /// <returns>List of retention templates.</returns>
        public List<Retention> GetDefaultRetentions()
        {
            try
            {
                return this.repositoryAccess.GetDefaultRetentions().Select(s => new Retention(s)).ToList();
            }
            catch (Exception ex)
            {
                throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.LoadRetentionTemplatesFailed, ex);
            }
        }

        /// <summary>
        /// Saves the default retention.
        /// </summary>
        /// <param name="retention">The retention.</param>
        public Retention SaveDefaultRetention(Retention retention)
        {
            try
            {
                // An id of 0 marks an unsaved template and goes through the count limit first. Any
                // other id, including a negative one, goes straight to the update path.
                return retention.DefaultRetentionId == 0 ? this.SaveNewRetention(retention) : this.SaveRetention(retention);
            }
            catch (DefaultRetentionsBusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.SaveRetentionTemplateFailed, ex);
            }
        }

        /// <summary>
        /// Deletes the default retention.
        /// </summary>
        /// <param name="defaultRetentionId">The default retention id.</param>
        public Retention DeleteDefaultRetention(int defaultRetentionId)
        {
            try
            {
                // Only templates whose type matches Default, ignoring case, are considered, so
                // other template types can neither be found nor counted here.
                var retentions = this.repositoryAccess.GetDefaultRetentions().Where(r => r.retentionType.Equals(AgentRetentionType.Default.ToString(), StringComparison.InvariantCultureIgnoreCase)).ToList();
                // If two records share the id, SingleOrDefault throws, and the catch below reports
                // that as DeleteRetentionTemplateFailed.
                var defaultRetention = retentions.SingleOrDefault(s => s.defaultRetentionId == defaultRetentionId);

                if (defaultRetention == null)
                {
                    throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.RetentionTemplateNotFound);
                }

                // At least one Default template must remain. With exactly one left, even a valid
                // delete request is refused.
                if (retentions.Count == 1)
                {
                    throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.CantDeleteLastRetentionTemplate);
                }

                this.repositoryAccess.DeleteDefaultRetention(defaultRetentionId);

                // Built from the record read before the delete, so the caller gets back the
                // template that was removed.
                return new Retention(defaultRetention);
            }
            catch (DefaultRetentionsBusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.DeleteRetentionTemplateFailed, ex);
            }
        }

        /// <summary>
        /// Saves a new retention.
        /// </summary>
        /// <param name="retention">The retention.</param>
        /// <returns>Retention with default retention Id properly set.</returns>
        /// <exception cref="DefaultRetentionsBusinessException"></exception>
        private Retention SaveNewRetention(Retention retention)
        {
            // Counts every record the access layer returns, not only Default ones. With 10 already
            // stored, an 11th is refused before any validation.
            if (this.repositoryAccess.GetDefaultRetentions().Count >= MaximumDefaultRetentions)
            {
                throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.TooManyRetentionTemplates);
            }

            try
            {
                return this.SaveRetention(retention);
            }
            catch (DefaultRetentionsBusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.SaveRetentionTemplateFailed, ex);
            }
        }

        /// <summary>
        /// Saves the retention.
        /// </summary>
        /// <param name="retention">The retention.</param>
        /// <returns>Retention with default retention Id properly set.</returns>
        /// <exception cref="DefaultRetentionsBusinessException">Invalid argument.</exception>
        private Retention SaveRetention(Retention retention)
        {
            try
            {
                var defaultRetentions = this.repositoryAccess.GetDefaultRetentions();

                // Only positive ids are checked for existence; an id of 0 is a new template and is
                // created.
                if (retention.DefaultRetentionId > 0 && !defaultRetentions.Any(a => a.defaultRetentionId == retention.DefaultRetentionId))
                {
                    throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.RetentionTemplateNotFound);
                }

                // Names are compared in upper case, so "Daily" clashes with an existing "DAILY".
                // The record with the same id is skipped, so renaming a template to its own name
                // passes. A null name throws here and is reported as SaveRetentionTemplateFailed.
                if (defaultRetentions.Any(r => r.name.ToUpperInvariant() == retention.Name.ToUpperInvariant() && r.defaultRetentionId != retention.DefaultRetentionId))
                {
                    throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.RetentionNameAlreadyExists);
                }

                // Runs before the regex, so a 31-character name is reported as too long rather
                // than as invalid.
                if (retention.Name.Length > MaximumRetentionNameLength)
                {
                    throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.RetentionNameIsTooLong);
                }

                if (!RetentionNameRegex.IsMatch(retention.Name))
                {
                    throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.InvalidRetentionName);
                }

                //365 Semantics have been changed, 0 (zero) disables archiving. Valid value range 365 to 9999.
                if ((retention.ArchiveDays < 0) || ((retention.ArchiveDays > 0) && (retention.ArchiveDays < Retention.MinArchiveDays)) ||
                                                    (retention.ArchiveDays > MaximumNumberOfDays))
                {
                    // For example, -1 and 10000 are rejected, 0 is accepted, and any positive
                    // value under Retention.MinArchiveDays is rejected.
                    throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.InvalidArchiveDays);
                }

                // Online copies and online days must each be from 1 to 9999; 0 is rejected.
                if (retention.OnlineCopies <= 0 || retention.OnlineCopies > MaximumNumberOfDays)
                {
                    throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.InvalidOnlineCopies);
                }

                if (retention.OnlineDays <= 0 || retention.OnlineDays > MaximumNumberOfDays)
                {
                    throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.InvalidOnlineDays);
                }

                // The returned Retention is built from what the access layer saved, so a new
                // template comes back with its assigned id.
                return new Retention(this.repositoryAccess.SaveDefaultRetention(retention.ToSharedDataDto()));
            }
            catch (DefaultRetentionsBusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DefaultRetentionsBusinessException(DefaultRetentionsBusinessException.ReasonType.SaveRetentionTemplateFailed, ex);
            }
        }
    }
}
