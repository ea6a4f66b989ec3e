/*
 * Company repository over two back ends. Most loads and saves go to IDatabaseFactory commands,
 * while deletion, the name-existence check, the lookup of ids by name and the upgrade dictionary
 * go to IUserManagementDatabase. SaveCompany is the only method with logic of its own. A company
 * with an empty id is treated as new and has its name checked for duplicates before the save
 * command runs.
 */
#region using

using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.Database.Commands;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

#endregion

namespace TalviVel.UI.Shared.DataAccess
{
	/// <summary>
	/// Provides access to Company Repository via the Database
	/// </summary>
	public class DatabaseCompanyRepositoryAccess : ICompanyRepositoryAccess
	{
		#region Methods

		/// <summary>
		/// Both dependencies are required, and no default constructor is offered, so callers must
		/// supply them.
		/// </summary>
		public DatabaseCompanyRepositoryAccess( IDatabaseFactory databaseFactory, IUserManagementDatabase userManagementDatabase )
		{
			if (databaseFactory == null)
			{
				throw new ArgumentNullException( "databaseFactory" );
			}
			if (userManagementDatabase == null)
			{
				throw new ArgumentNullException( "userManagementDatabase" );
			}

			this.databaseFactory = databaseFactory;
			this.userManagementDatabase = userManagementDatabase;
		}

		public void AssignChildCompanies(Guid parentCompanyId, List<Guid> childCompaniesIds)
		{
			databaseFactory.GetAssignChildCompaniesCommand().Execute(parentCompanyId, childCompaniesIds);
		}

		public ICollection<CompanyDto> LoadChildCompanies( Guid parentCompanyId )
		{
			return databaseFactory.GetLoadChildCompaniesCommand().Execute( parentCompanyId );
		}

		public ICollection<CompanyDto> LoadCompanies()
		{
			return databaseFactory.GetLoadCompaniesCommand().Execute();
		}

		public CompanyDto LoadCompany( Guid companyId )
		{
			return databaseFactory.GetLoadCompanyCommand().Execute( companyId );
		}

		public Guid SaveCompany( CompanyDto company )
		{
			// Spinning up a new Company?
			if (company.CompanyId == Guid.Empty)
			{
				// Make sure no other company has a duplicate name
				if (userManagementDatabase.DoesCompanyExist(company.CompanyName))
				{
					// The check and the save are separate calls with no transaction around them in
					// this method.
					throw new DataAccessException(DataAccessException.ReasonType.CompanyWithSpecifiedNameAlreadyExists);
				}
			}

			// Returns the Guid produced by the save command, which is how a caller learns the id
			// of a new company.
			return databaseFactory.GetSaveCompanyCommand().Execute( company );
		}

		public List<String> LoadVaultShortNames( List<Guid> companyIds )
		{
			return databaseFactory.GetLoadVaultShortNameListCommand().Execute( companyIds );
		}

		public IEnumerable<String> SaveCompanyVaultShortNameList( Guid companyId, List<String> vaultShortNames )
		{
			return databaseFactory.GetSaveCompanyVaultShortNameListCommand().Execute( companyId, vaultShortNames );
		}

		public IEnumerable<PreferenceDto> LoadInstancePreferenceList()
		{
			return databaseFactory.GetLoadPreferenceListCommand().Execute();
		}

		public IEnumerable<PreferenceDto> LoadCompanyPreferenceList( Guid companyId, String preferenceLevel )
		{
			return databaseFactory.GetLoadCompanyPreferenceListCommand().Execute( companyId, preferenceLevel );
		}

		public void SaveInstancePreferenceList( IEnumerable<PreferenceDto> instancePreferenceList, string preferenceLevel )
		{
			databaseFactory.GetSaveInstancePreferenceListCommand().Execute( instancePreferenceList, preferenceLevel );
		}

		public void SaveCompanyPreferenceList( IEnumerable<PreferenceDto> companyPreferenceList, string preferenceLevel, Guid companyId )
		{
			databaseFactory.GetSaveCompanyPreferenceListCommand().Execute( companyPreferenceList, preferenceLevel, companyId );
		}

		public void DeleteUnusedPasswordHistory(Guid companyId, int maxPasswordsInHistory)
		{
			databaseFactory.GetDeleteUnusedPasswordHistoryCommand().Execute( companyId, maxPasswordsInHistory );
		}

		public int LoadTotalNumberOfCompanies()
		{
			return databaseFactory.GetLoadTotalNumberOfCompaniesCommand().Execute();
		}

		public Guid? GetCompanyIdByShortName( string shortName )
		{
			// Only null is rejected; an empty string goes to the command, and the result may be
			// null when nothing matches.
			if (shortName == null)
			{
				throw new ArgumentNullException( "shortName" );
			}
			return databaseFactory.GetGetCompanyIdCommand().Execute( shortName );
		}

		public void DeleteCompany( Guid companyId )
		{
			// Guid.Empty is refused before the delete reaches the user-management database.
			if (companyId == Guid.Empty)
			{
				throw new ArgumentException( "companyId" );
			}
			userManagementDatabase.DeleteCompany( companyId );
		}

		public List<Guid> GetCompanyIdsByCompanyName( string companyName )
		{
			// Both null and empty names are refused; the result is a list, so a name can map to
			// several ids.
			if (String.IsNullOrEmpty( companyName ))
			{
				throw new ArgumentException( "companyName" );
			}

			return userManagementDatabase.GetCompanyIdsByCompanyName( companyName );
		}

		public Dictionary<Guid, CompanyAgentUpgradeDto> GetCompanyAgentUpgrades( Guid agentUpgradeId )
		{
			return userManagementDatabase.GetCompanyAgentUpgrades( agentUpgradeId );
		}

		#endregion Methods

		#region Fields

		/// <summary>
		/// Set once in the constructor and never null after it.
		/// </summary>
		private readonly IDatabaseFactory databaseFactory;
		private readonly IUserManagementDatabase userManagementDatabase;

		#endregion Fields
	}
}
