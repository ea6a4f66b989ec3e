/*
 * Saves a batch of quick links, inserting those with id 0 and updating the rest, together with
 * their per-culture texts. All links are saved inside one TransactionScope, while each link opens
 * its own data context; if any save throws, Complete is never reached and disposing the scope
 * rolls the work back. New links get their database id written back into the DTO.
 */
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.QuickLinkCommands
{
    public class SaveQuickLinkCommand : ISaveQuickLinkCommand
    {
        private IDatabaseFactory databaseFactory;

        public SaveQuickLinkCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new System.ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// An empty list saves nothing; a null list throws when enumerated.
        /// </summary>
        public void Execute(List<QuickLinkDto> quickLink)
        {
            using (var transaction = new TransactionScope())
            {
                foreach (var link in quickLink)
                {
                    if (link.Id == 0)
                    {
                        CreateQuickLink(link);
                    }
                    else
                    {
                        UpdateQuickLink(link);
                    }
                }
                transaction.Complete();
            }
        }

        private void CreateQuickLink(QuickLinkDto quickLink)
        {
            using (var dataContext = databaseFactory.GetSiteManagementDataContext())
            {
                QuickLink newLink = new QuickLink { Order = quickLink.Order, Url = quickLink.Url };
                dataContext.GetTableForModification<QuickLink>().InsertOnSubmit(newLink);
                // The link is submitted first so its ID is set before the texts, which take that
                // ID, are built.
                dataContext.DataContext.SubmitChanges();
                // Select is lazy, so each text is created during the foreach below, after
                // newLink.ID has been filled.
                IEnumerable<QuickLinkText> texts = quickLink.Texts
                    .Select(t => new QuickLinkText { ID = newLink.ID, Culture = t.Culture, Text = t.Text, Description = t.Description });
                foreach (QuickLinkText linkText in texts)
                {
                    dataContext.GetTableForModification<QuickLinkText>().InsertOnSubmit(linkText);
                }
                dataContext.DataContext.SubmitChanges();
                quickLink.Id = newLink.ID;
            }
        }

        private void UpdateQuickLink(QuickLinkDto quickLink)
        {
            using (var dataContext = databaseFactory.GetSiteManagementDataContext())
            {
                // Single throws if no link has the given id, which aborts the whole batch.
                QuickLink clink = dataContext.GetTable<QuickLink>().Where(l => l.ID == quickLink.Id).Single();
                clink.Order = quickLink.Order;
                clink.Url = quickLink.Url;

                // This query is not materialized, so each SingleOrDefault below runs against the
                // database; a culture stored twice for one link makes it throw.
                var texts = dataContext.GetTable<QuickLinkText>().Where(t => t.ID == quickLink.Id);

                foreach (var quickLinkText in quickLink.Texts)
                {
                    QuickLinkText exisitingLinkText = texts.SingleOrDefault(t => t.Culture == quickLinkText.Culture);
                    if (exisitingLinkText != null)
                    {
                        exisitingLinkText.Text = quickLinkText.Text;
                        exisitingLinkText.Description = quickLinkText.Description;
                    }
                    else
                    {
                        var qlt = new QuickLinkText
                        {
                            ID = quickLink.Id,
                            Culture = quickLinkText.Culture,
                            Text = quickLinkText.Text,
                            Description = quickLinkText.Description,
                        };
                        dataContext.GetTableForModification<QuickLinkText>().InsertOnSubmit(qlt);
                    }
                }

                // Deletes stored texts whose culture is no longer in the DTO: with stored en and
                // fi and DTO texts fi and sv, fi is updated, sv inserted and en deleted.
                var linkTextsToDelete = dataContext.GetTable<QuickLinkText>().Where(t => t.ID == quickLink.Id && !quickLink.Texts.Select(o => o.Culture).Contains(t.Culture));
                foreach (var linkText in linkTextsToDelete)
                {
                    dataContext.GetTableForModification<QuickLinkText>().DeleteOnSubmit(linkText);
                }
                // Link fields, text updates, inserts and deletes all go to the database in this
                // one submit.
                dataContext.DataContext.SubmitChanges();
            }
        }
    }
}
