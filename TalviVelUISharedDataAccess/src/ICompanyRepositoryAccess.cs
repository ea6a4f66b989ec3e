using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Provides access to the Company(ies) in the Repository
    /// </summary>
    public interface ICompanyRepositoryAccess
    {
        /// <summary>
        /// Assigns the child companies.
        /// </summary>
        /// <param name="parentCompanyId">The parent company id.</param>
        /// <param name="childCompaniesIds">The child companies ids.</param>
        void AssignChildCompanies(Guid parentCompanyId, List<Guid> childCompaniesIds);

        /// <summary>
        /// Loads the child companies.
        /// </summary>
        /// <param name="parentCompanyId">The parent company id.</param>
        /// <returns></returns>
        ICollection<CompanyDto> LoadChildCompanies(Guid parentCompanyId);

        /// <summary>
        /// Loads the companies.
        /// </summary>
        /// <returns></returns>
        ICollection<CompanyDto> LoadCompanies();

        /// <summary>
        /// Loads the company.
        /// </summary>
        /// <param name="companyId">The company id.</param>
        /// <returns></returns>
        CompanyDto LoadCompany(Guid companyId);

        /// <summary>
        /// Saves the company.
        /// </summary>
        /// <param name="company">The company.</param>
        /// <returns></returns>
        Guid SaveCompany(CompanyDto company);

        /// <summary>
        /// Loads the company vault short names.
        /// </summary>
        /// <param name="companyIds">The company ids.</param>
        /// <returns></returns>
        List<string> LoadVaultShortNames(List<Guid> companyIds);

        /// <summary>
        /// Saves a list of Vault short names for a company
        /// </summary>
        /// <param name="companyId">The company id.</param>
        /// <param name="vaultShortNames">The vault short names.</param>
        /// <returns></returns>
        IEnumerable<String> SaveCompanyVaultShortNameList(Guid companyId, List<string> vaultShortNames);

        /// <summary>
        /// Loads the instance preference list.
        /// </summary>
        /// <returns></returns>
        IEnumerable<PreferenceDto> LoadInstancePreferenceList();

        /// <summary>
        /// Loads the company preference list.
        /// </summary>
        /// <param name="companyId">The company id.</param>
        /// <param name="securityPreferenceLevel"></param>
        /// <returns></returns>
        IEnumerable<PreferenceDto> LoadCompanyPreferenceList(Guid companyId, string securityPreferenceLevel);

        /// <summary>
        /// Saves the instance preference list.
        /// </summary>
        /// <param name="instancePreferenceList">The instance preference list.</param>
        /// <param name="securityPreferenceLevel"></param>
        void SaveInstancePreferenceList(IEnumerable<PreferenceDto> instancePreferenceList, string securityPreferenceLevel);

        /// <summary>
        /// Saves the company preference list.
        /// </summary>
        /// <param name="companyPreferenceList">The company preference list.</param>
        /// <param name="securityPreferenceLevel"></param>
        /// <param name="companyId">The company id.</param>
        void SaveCompanyPreferenceList(IEnumerable<PreferenceDto> companyPreferenceList, string securityPreferenceLevel, Guid companyId);

        /// <summary>
        /// Deletes the unused password history.
        /// </summary>
        /// <param name="companyId">The company id.</param>
        /// <param name="maxPasswordsInHistory">The max passwords in history.</param>
        void DeleteUnusedPasswordHistory(Guid companyId, Int32 maxPasswordsInHistory);

        /// <summary>
        /// Loads total number of companies in the dataset.
        /// Used primarily to determine if the server needs to be initialized.
        /// </summary>
        /// <returns></returns>
        int LoadTotalNumberOfCompanies();

        /// <summary>
        /// Return company Id for a provided shortname
        /// </summary>
        /// <param name="shortName"></param>
        /// <returns></returns>
        Guid? GetCompanyIdByShortName(String shortName);

        /// <summary>
        /// Deletes the company.
        /// </summary>
        /// <param name="companyId">The company id.</param>
        void DeleteCompany(Guid companyId);

        /// <summary>
        /// Loads a list of company ids whose name exactly matches the given name.
        /// </summary>
        /// <param name="companyName">Name of the company.</param>
        /// <returns></returns>
        List<Guid> GetCompanyIdsByCompanyName(string companyName);

        /// <summary>
        /// Gets the company agent upgrades.  Includes flag for main agent upgrades.
        /// </summary>
        /// <param name="agentUpgradeId">The agent upgrade id.</param>
        /// <returns></returns>
        Dictionary<Guid, CompanyAgentUpgradeDto> GetCompanyAgentUpgrades(Guid agentUpgradeId);
    }
}
