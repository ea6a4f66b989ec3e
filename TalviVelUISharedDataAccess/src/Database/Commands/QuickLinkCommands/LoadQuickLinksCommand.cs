/*
 * Loads every quick link as a DTO, each carrying only the texts for the current thread's UI
 * culture, from a site-management data context opened per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.QuickLinkCommands
{
  public class LoadQuickLinksCommand : ILoadQuickLinksCommand
  {
    private IDatabaseFactory databaseFactory;

    public LoadQuickLinksCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public IEnumerable<QuickLinkDto> Execute()
    {
      using (var dataContext = databaseFactory.GetSiteManagementDataContext())
      {
        // Cultures are compared upper-cased, so a stored "fi-fi" matches UI culture "fi-FI"; a
        // link with no text in that culture still appears, with an empty Texts array.
        var quickLinks =
          dataContext
            .GetTable<QuickLink>()
            .Select(l => new QuickLinkDto
            {
              Id = l.ID,
              Order = l.Order,
              Url = l.Url,
              Texts = dataContext.GetTable<QuickLinkText>().Where(t => t.ID == l.ID && t.Culture.ToUpper() == Thread.CurrentThread.CurrentUICulture.Name.ToUpper()).Select(t => new QuickLinkTextDto
              {
                  Text = t.Text,
                  Description = t.Description,
                  Culture = t.Culture
              }).ToArray()
            })
            .ToArray();

        // The array is filled before the context is disposed.
        return quickLinks;
      }
    }
  }
}
