/*
 * Deletes one quick link, found by its ID, through a site-management data context opened and
 * disposed within each call; the row is loaded, marked for deletion and submitted on that same
 * context.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.QuickLinkCommands
{
  public class DeleteQuickLinkCommand : IDeleteQuickLinkCommand
  {
    private IDatabaseFactory databaseFactory;

    public DeleteQuickLinkCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public void Execute(int quickLinkId)
    {
      using (var access = databaseFactory.GetSiteManagementDataContext())
      {
        // Single throws when no link has this ID, so nothing is deleted in that case.
        var quickLink = access
            .GetTable<QuickLink>()
            .Where(l => l.ID == quickLinkId)
            .Single();

        access.GetTableForModification<QuickLink>().DeleteOnSubmit(quickLink);
        access.DataContext.SubmitChanges();
      }
    }
  }
}
