/*
 * Lists every culture row as a DTO pairing its culture ID with its language name, read from a
 * site-management data context that is disposed when the call returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.QuickLinkCommands
{
  public class LoadSupportedCulturesCommand : ILoadSupportedCulturesCommand
  {
    private IDatabaseFactory databaseFactory;

    public LoadSupportedCulturesCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public IEnumerable<CultureDto> Execute()
    {
      using (var dataContext = databaseFactory.GetSiteManagementDataContext())
      {
        // ToArray runs the query while the context is still open; an empty table yields an empty
        // array, not null.
        var supportedCultures =
          dataContext
            .GetTable<Culture>()
            .Select(l => new CultureDto
            {
              Culture = l.CultureId,
              Language = l.Language
            })
            .ToArray();

        return supportedCultures;
      }
    }
  }
}
