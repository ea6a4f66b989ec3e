/*
 * Quick-link repository that hands each load, save and delete to a command from IDatabaseFactory.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.Database.Commands;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess
{
	public class DatabaseQuickLinkRepositoryAccess : IQuickLinkRepositoryAccess
	{
		private IDatabaseFactory databaseFactory;

		/// <summary>
		/// The parameterless constructor uses the "SiteManagement.Sql.Connection" entry, not the
		/// WebCC connection used by the agent repository.
		/// </summary>
		public DatabaseQuickLinkRepositoryAccess() : this(new SqlServerDatabaseFactory(ConfigurationManager.ConnectionStrings["SiteManagement.Sql.Connection"].ConnectionString))
		{
		}

		public DatabaseQuickLinkRepositoryAccess( IDatabaseFactory databaseFactory )
		{
			if (databaseFactory == null)
			{
				throw new ArgumentNullException( "databaseFactory" );
			}

			this.databaseFactory = databaseFactory;
		}

		public QuickLinkDto LoadQuickLink( int quickLinkId )
		{
			return databaseFactory.GetLoadQuickLinkCommand().Execute( quickLinkId );
		}

		public IEnumerable<QuickLinkDto> LoadQuickLinks()
		{
			return databaseFactory.GetLoadQuickLinksCommand().Execute();
		}

		public IEnumerable<CultureDto> LoadSupportedCultures()
		{
			return databaseFactory.GetLoadSupportedCulturesCommand().Execute();
		}

		/// <summary>
		/// Takes a list, so several quick links go to the save command in one call.
		/// </summary>
		public void SaveQuickLink( List<QuickLinkDto> quickLink )
		{
			databaseFactory.GetSaveQuickLinkCommand().Execute( quickLink );
		}

		public void DeleteQuickLink( int quickLinkId )
		{
			databaseFactory.GetDeleteQuickLinkCommand().Execute( quickLinkId );
		}
	}
}
