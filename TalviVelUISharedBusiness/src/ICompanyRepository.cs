using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Companies;
using TalviVel.UI.Shared.Business.Preferences;
using TalviVel.UI.Shared.Business.Users;

namespace TalviVel.UI.Shared.Business
{

    /// <summary>Interface for accessing Company data.</summary>
    public interface ICompanyRepository
    {

        /// <summary>Assigns a list of child companies to a specific parent company.</summary>
        /// <param name="parentCompanyId">Parent's company ID.</param>
        /// <param name="childCompaniesIds">A list of child's company IDs.</param>
        /// <exception cref="System.InvalidOperationException">circular relationship.</exception>
        void AssignChildCompanies(Guid parentCompanyId, List<Guid> childCompaniesIds);

        /// <summary>Loads all child companies under the specific parent company.</summary>
        /// <param name="parentCompanyId">The parent company's ID.</param>
        /// <returns>A collection of Company objects.</returns>
        ICollection<Company> LoadChildCompanies(Guid parentCompanyId);

        /// <summary>Loads all the companies that have been instantiated into the database.</summary>
        /// <returns>A collection of Company objects.</returns>
        ICollection<Company> LoadCompanies();

        /// <summary>Loads a specific company from the datasoure.</summary>
        /// <param name="companyId">The Id of the company to load.</param>
        /// <returns>The loaded Company object.</returns>
        Company LoadCompany(Guid companyId);

        /// <summary>Saves an existing company or inserts a new company into the datasource.</summary>
        /// <param name="company">The Company object to save.</param>
        /// <returns>The company Id.</returns>
        Guid SaveCompany(Company company);

        /// <summary>Loads all the vault short names that are accessible from the specified company IDs.</summary>
        /// <param name="companyIds">List of CompanyIds.</param>
        /// <returns>A list of vault short names.</returns>
        List<string> LoadVaultShortNameList(List<Guid> companyIds);

        /// <summary>Save the  vault short names for specified company IDs.</summary>
        /// <param name="companyId">CompanyId.</param>
        /// <param name="vaultShortNames">List of shortnames.</param>
        /// <returns>An enumerable of short names.</returns>
        IEnumerable<string> SaveCompanyVaultShortNameList(Guid companyId, List<string> vaultShortNames);

        /// <summary>Loads all instance based preferences from the datasource.</summary>
        /// <returns>The instance preference settings.</returns>
        PreferenceSettings LoadInstancePreferenceList();

        /// <summary>Saves instance based(system) preferences to the datasource.</summary>
        /// <param name="instancePreferenceSettings">The instance preference settings.</param>
        void SaveInstancePreferenceList(PreferenceSettings instancePreferenceSettings);

        /// <summary>Loads company based preferences from the datasource.</summary>
        /// <param name="companyId">Company Id to limit the preferences to load.</param>
        /// <param name="securityPreferenceLevel">Load preference based on security group or individual preferences.</param>
        /// <returns>The company preference settings.</returns>
        PreferenceSettings LoadCompanyPreferenceList(Guid companyId, PreferenceLevel securityPreferenceLevel);

        /// <summary>Saves a list of  preferences for a company to the datasource.</summary>
        /// <param name="companyPreferenceSettings">A collection of company preferences.</param>
        /// <param name="companyId">Company for which the preferences apply to.</param>
        void SaveCompanyPreferenceList(PreferenceSettings companyPreferenceSettings, Guid companyId);
        
        /// <summary>Provides a complete list of preferences with the default values.</summary>
        /// <returns>An enumerable of AbstractPreference objects with the default values.</returns>
        IEnumerable<AbstractPreference> GetDefaultPreferenceList();

        /// <summary> Number of companies in the system </summary>
        /// <returns> number of companies </returns>
        int LoadTotalNumberOfCompanies();

        /// <summary>
        /// Gets the company Id by short name
        /// </summary>
        /// <param name="shortName">The short name</param>
        /// <returns>the company id</returns>
        Guid? GetCompanyIdByShortName(string shortName);

        /// <summary>deletes a company.</summary>
        /// <param name="companyId">The company Id.</param>
        /// <param name="initiator">Authenticated user that attempts to delete the company.</param>
        Company DeleteCompany(Guid companyId, IUser initiator);

        /// <summary>Get company Id List By Company Name.</summary>
        /// <param name="companyName">company Name.</param>
        /// <returns>Company Id List By Name.</returns>
        List<Guid> GetCompanyIdsByCompanyName(string companyName);

        /// <summary>
        /// Checks whether a company exists for the given id.
        /// </summary>
        bool Exists(Guid companyId);

        /// <summary>get company upgrade statistics list for upgrade id.</summary>
        /// <param name="agentUpgradeId">Agent Upgrade ID.</param>
        /// <param name="user">The user to limit the company access by which user will receive the data.</param>
        IEnumerable<CompanyAgentsUpgradeStatistic> GetCompaniesUpgradeStatistics(Guid agentUpgradeId, IUser user);
    }
}
