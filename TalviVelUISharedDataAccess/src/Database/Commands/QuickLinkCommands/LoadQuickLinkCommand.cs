/*
 * Loads one quick link by ID as a DTO, with its texts in every culture, from a site-management
 * data context opened and disposed per call.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.QuickLinkCommands
{
  public class LoadQuickLinkCommand : ILoadQuickLinkCommand
  {
    private IDatabaseFactory databaseFactory;

    public LoadQuickLinkCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public QuickLinkDto Execute(int quickLinkId)
    {
      using (var dataContext = databaseFactory.GetSiteManagementDataContext())
      {
        // Texts are matched on the text row's ID equalling the link's ID, with no culture filter;
        // SingleOrDefault yields null when no link has this ID and throws if more than one does.
        var quickLink =
          dataContext
            .GetTable<QuickLink>()
            .Where(l => l.ID == quickLinkId)
            .Select(l => new QuickLinkDto
             {
               Id = l.ID,
               Order = l.Order,
               Url = l.Url,
               Texts = dataContext.GetTable<QuickLinkText>().Where(t => t.ID == l.ID)
                .Select(t => new QuickLinkTextDto
                {
                  Text = t.Text,
                  Description = t.Description,
                  Culture = t.Culture
                }).ToArray()
             })
            .SingleOrDefault();

        return quickLink;
      }
    }
  }
}
