/*
 * Business layer over company storage: wraps ICompanyRepositoryAccess and IAgentRepositoryAccess,
 * turns DTOs into Company and preference objects, checks rules before writes, and maps data-access
 * failures to CompanyBusinessException reasons. Saves pass through ValidateData, which checks the
 * name, the storage limit and the single-level parent/child rule before the DTO is written.
 * Preference methods keep level and content consistent (Custom needs a non-empty list, the other
 * levels carry none) and fall back to GetDefaultPreferenceList when nothing is stored. A company
 * preference save compares the password reuse history before and after the write and prunes stored
 * history when it shrinks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Companies;
using TalviVel.UI.Shared.Business.Preferences;
using TalviVel.UI.Shared.Business.Users;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business
{
    public class CompanyRepository : ICompanyRepository
    {
        private readonly ICompanyRepositoryAccess repositoryAccess;
        private readonly IAgentRepositoryAccess agentRepositoryAccess;

        /// <summary>
        /// Both access objects are required up front, so every method can use them without null
        /// checks.
        /// </summary>
        public CompanyRepository(ICompanyRepositoryAccess repositoryAccess, IAgentRepositoryAccess agentRepositoryAccess)
        {
            if (repositoryAccess == null)
            {
                throw new ArgumentNullException("repositoryAccess");
            }

            if (agentRepositoryAccess == null)
            {
                throw new ArgumentNullException("agentRepositoryAccess");
            }

            this.repositoryAccess = repositoryAccess;
            this.agentRepositoryAccess = agentRepositoryAccess;
        }

        /// <summary>
        /// Only the list is checked here; the parent id is passed on unchecked.
        /// </summary>
        public void AssignChildCompanies(Guid parentCompanyId, List<Guid> childCompaniesIds)
        {
            if (childCompaniesIds == null)
            {
                throw new ArgumentNullException("childCompaniesIds");
            }

            repositoryAccess.AssignChildCompanies(parentCompanyId, childCompaniesIds);
        }

        public ICollection<Company> LoadChildCompanies(Guid parentCompanyId)
        {
            if (parentCompanyId == Guid.Empty)
            {
                throw new ArgumentException("Parent CompanyId is empty guid");
            }

            // The DTOs are wrapped in Company objects and copied into a list at once, so callers
            // get a materialized collection.
            return
                repositoryAccess.LoadChildCompanies(parentCompanyId).Select(c => new Company(c)).ToList();
        }

        public ICollection<Company> LoadCompanies()
        {
            return repositoryAccess.LoadCompanies().Select(c => new Company(c)).ToList();
        }

        /// <summary>
        /// A missing company is reported as a UserBusinessException (CannotFindUserCompany), not as
        /// null; use Exists for a check that does not throw.
        /// </summary>
        public virtual Company LoadCompany(Guid companyId)
        {
            CompanyDto company = repositoryAccess.LoadCompany(companyId);

            if (company == null)
            {
                throw new UserBusinessException(UserBusinessException.ReasonType.CannotFindUserCompany);
            }

            return new Company(company);
        }

        public Guid SaveCompany(Company company)
        {
            // Validation runs before the try block, so its CompanyBusinessException reaches the
            // caller as is rather than being rewrapped as SaveCompanyFailed.
            ValidateData(company);

            CompanyDto companyDto = company.ToDataTransferObject();

            try
            {
                return repositoryAccess.SaveCompany(companyDto);
            }
            catch (DataAccessException exception)
            {
                // A duplicate name keeps its own reason; every other data-access or general
                // failure becomes SaveCompanyFailed. The DataAccessException catch has to come
                // before the general Exception catch, or it would never be reached.
                if (exception.ErrorCode == DataAccessException.ReasonType.CompanyWithSpecifiedNameAlreadyExists)
                {
                    throw new CompanyBusinessException(CompanyBusinessException.ReasonType.CompanyWithSpecifiedNameAlreadyExists, exception);
                }

                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.SaveCompanyFailed, exception);
            }
            catch (Exception exception)
            {
                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.SaveCompanyFailed, exception);
            }
        }

        public IEnumerable<CompanyAgentsUpgradeStatistic> GetCompaniesUpgradeStatistics(Guid agentUpgradeId, IUser user)
        {
            // account admins see only their accessible companies; any other role sees all of them (null means no filter).
            List<Guid> companyGuids = user.Role == UserRole.AccountAdmin ? user.AccessibleCompanyIds : null;

            // Rows with the empty Guid are dropped, so the record stored under Guid.Empty never
            // appears as a site.
            var companies = repositoryAccess.LoadCompanies()
                .Where(c => c.CompanyId != Guid.Empty && (companyGuids == null || companyGuids.Contains(c.CompanyId))).ToList();

            // Gets per-company agent counts keyed by company id, narrowed by the same id list, or
            // unfiltered when it is null.
            var companyAgentUpgradeStatistics = agentRepositoryAccess
                .LoadCompanyAgentsUpgradeStatisticsForUpgradeKitCommand(agentUpgradeId, companyGuids);

            var result = new List<CompanyAgentsUpgradeStatistic>();

            // Upgrade assignments keyed by company id; a company without an entry has no upgrade
            // assigned to it.
            var siteUpgrade = repositoryAccess.GetCompanyAgentUpgrades(agentUpgradeId);
            foreach (var company in companies)
            {
                // For example, a company with an assignment and stats of 5 eligible, 3 upgraded
                // and 1 error yields 5/3/1 and the parsed type, while a company with neither
                // yields 0/null/null and Unassigned. HasChildSites looks only at the filtered
                // list, so an account admin sees it only when a child is also accessible.
                // Enum.Parse throws if the stored type string names no CompanyUpgradeType member.
                var siteAgentsUpgradeStatistic = new CompanyAgentsUpgradeStatistic
                {
                    AgentsEligible = GetStatisticValue(companyAgentUpgradeStatistics, company.CompanyId, x => x.AgentsEligibleForUpgradeCount),
                    AgentsUpgraded = siteUpgrade.ContainsKey(company.CompanyId)
                        ? (int?)GetStatisticValue(companyAgentUpgradeStatistics, company.CompanyId, x => x.UpgradedAgentsCount) : null,
                    AgentsWithErrorsCount = siteUpgrade.ContainsKey(company.CompanyId)
                        ? (int?)GetStatisticValue(companyAgentUpgradeStatistics, company.CompanyId, x => x.AgentsWithErrorsCount) : null,
                    SiteId = company.CompanyId.ToString(),
                    SiteName = company.CompanyName,
                    HasChildSites = company.AllowChildCompanies && companies.Any(c => c.ParentCompanyId == company.CompanyId),
                    UpgradeType = siteUpgrade.ContainsKey(company.CompanyId)
                        ? (CompanyUpgradeType)Enum.Parse(typeof(CompanyUpgradeType), siteUpgrade[company.CompanyId].UpgradeType) : CompanyUpgradeType.Unassigned,
                };

                result.Add(siteAgentsUpgradeStatistic);
            }

            return result;
        }

        /// <summary>
        /// Returns 0 when the company has no statistics entry, so a missing row cannot be told
        /// apart from a real zero count.
        /// </summary>
        private static int GetStatisticValue(Dictionary<Guid, CompanyAgentUpgradeStatistics> companyAgentUpgradeStatistics, Guid companyId, Func<CompanyAgentUpgradeStatistics, int> valueExtractor)
        {
            if (!companyAgentUpgradeStatistics.ContainsKey(companyId))
            {
                return 0;
            }

            var upgradeStatistics = companyAgentUpgradeStatistics[companyId];
            return valueExtractor(upgradeStatistics);
        }

        private void ValidateData(Company company)
        {
            // The name is trimmed first, so a name of only whitespace is rejected as empty.
            if (string.IsNullOrEmpty(company.CompanyName.Trim()))
            {
                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.CompanyNameCannotBeEmpty);
            }

            // A null limit passes; only a set value below zero is rejected.
            if (company.CloudStorageLimitInGb.HasValue && company.CloudStorageLimitInGb < 0)
            {
                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.CompanyCloudStorageLimitCannotBeNegative);
            }

            if (company.CompanyId == Guid.Empty) // if company is being created
            {
                // company that has parent id should not allow having child companies
                if (company.ParentCompanyId != Guid.Empty)
                {
                    // company that is being created and has parent id should have parent that allows child companies
                    if (!LoadCompany(company.ParentCompanyId).AllowChildCompanies)
                    {
                        throw new CompanyBusinessException(
                            CompanyBusinessException.ReasonType
                                .SpecifiedParentCompanyIsNotAllowedToHaveChildCompanies);
                    }
                    else if (company.AllowChildCompanies)
                    {
                        throw new CompanyBusinessException(CompanyBusinessException.ReasonType.OnlySingleLevelCompanyRelationshipsAllowed);
                    }
                }
            }
            else // if company is being saved already
            {
                // a company that already has child companies can have no parent and must keep allowing child companies
                var childCompanies = repositoryAccess.LoadChildCompanies(company.CompanyId);
                // A company with no child companies skips these checks, so its parent and
                // AllowChildCompanies flag are not checked on update.
                if (childCompanies != null && childCompanies.Any())
                {
                    if (company.ParentCompanyId != Guid.Empty)
                    {
                        throw new CompanyBusinessException(
                            CompanyBusinessException.ReasonType.CompanyWithChildCompaniesCannotHaveParentCompany);
                    }
                    else if (!company.AllowChildCompanies)
                    {
                        throw new CompanyBusinessException(CompanyBusinessException.ReasonType.CompanyWithChildCompaniesCannotHaveAllowChildCompaniesEqualToFalse);
                    }
                }
            }
        }

        public List<string> LoadVaultShortNameList(List<Guid> companyIds)
        {
            return repositoryAccess.LoadVaultShortNames(companyIds);
        }

        public IEnumerable<string> SaveCompanyVaultShortNameList(Guid companyId, List<string> vaultShortNames)
        {
            return repositoryAccess.SaveCompanyVaultShortNameList(companyId, vaultShortNames);
        }

        public PreferenceSettings LoadInstancePreferenceList()
        {
            // The instance-wide security level is read from the company record stored under
            // Guid.Empty; if that record is missing, LoadCompany throws.
            var company = LoadCompany(Guid.Empty);

            if (company.SecurityPreferenceLevel == PreferenceLevel.Default)
            {
                // The Default level returns fresh built-in preferences and does not read stored
                // instance values.
                return new PreferenceSettings()
                       {
                           Preferences = GetDefaultPreferenceList(),
                           Level = PreferenceLevel.Default
                       };
            }

            // Any stored level other than Default is reported as Custom below. Select is lazy, so
            // CreatePreference runs again each time the sequence is enumerated.
            var instancePreferences =
                repositoryAccess.LoadInstancePreferenceList().Select(p => AbstractPreference.CreatePreference(p));

            return new PreferenceSettings()
                   {
                       Preferences = instancePreferences,
                       Level = PreferenceLevel.Custom
                   };

        }

        public void SaveInstancePreferenceList(PreferenceSettings instancePreferenceSettings)
        {
            // Because && binds tighter than ||, this reads: Inherit is always rejected, Default
            // must come with a null or empty list, and Custom must come with at least one
            // preference.
            if (instancePreferenceSettings.Level == PreferenceLevel.Inherit
                || (instancePreferenceSettings.Level == PreferenceLevel.Default && instancePreferenceSettings.Preferences != null &&
                    instancePreferenceSettings.Preferences.Any()
                     || (instancePreferenceSettings.Level == PreferenceLevel.Custom &&
                         (instancePreferenceSettings.Preferences == null || instancePreferenceSettings.Preferences.Any () == false))))
            {
                throw new PreferenceBusinessException(
                    PreferenceBusinessException.PreferenceReason.InconsistentPreferenceSettings);
            }

            List<PreferenceDto> preferences;
            // The Default level stores the built-in defaults, not the caller's list, which is
            // empty here by the check above.
            if (instancePreferenceSettings.Level == PreferenceLevel.Default)
            {
                preferences =
                    GetDefaultPreferenceList().Select(p => p.ToDataTransferObject()).ToList();
            }
            else
            {
                instancePreferenceSettings.Preferences.Validate();

                preferences =
                    instancePreferenceSettings.Preferences.Select(p => p.ToDataTransferObject()).ToList();
            }

            // The level is stored as the enum member name.
            repositoryAccess.SaveInstancePreferenceList(preferences, instancePreferenceSettings.Level.ToString());
        }

        public PreferenceSettings LoadCompanyPreferenceList(Guid companyId, PreferenceLevel preferenceLevel)
        {
            // The empty Guid is rejected here; instance preferences go through
            // LoadInstancePreferenceList instead.
            if (companyId == Guid.Empty)
            {
                throw new ArgumentException("companyId");
            }

            var companyPreferences = repositoryAccess.LoadCompanyPreferenceList(companyId, preferenceLevel.ToString())
                                                     .Select(p => AbstractPreference.CreatePreference(p));

            // When nothing is stored for this level, the defaults are returned, but Level still
            // reports the requested level.
            if (!companyPreferences.Any())
            {
                companyPreferences = GetDefaultPreferenceList();
            }

            return new PreferenceSettings()
                   {
                       Preferences = companyPreferences,
                       Level = preferenceLevel
                   };
        }

        public void SaveCompanyPreferenceList(PreferenceSettings companyPreferenceSettings, Guid companyId)
        {
            // Rejects an empty id, a non-Custom level (Default or Inherit) that carries
            // preferences, and a Custom level with a null or empty list.
            if (companyId == Guid.Empty || (
                    companyPreferenceSettings.Level != PreferenceLevel.Custom &&
                    companyPreferenceSettings.Preferences != null && companyPreferenceSettings.Preferences.Any() ||
                    (companyPreferenceSettings.Level == PreferenceLevel.Custom &&
                     (companyPreferenceSettings.Preferences == null || companyPreferenceSettings.Preferences.Any() == false))))
            {
                throw new PreferenceBusinessException(
                    PreferenceBusinessException.PreferenceReason.InconsistentPreferenceSettings);
            }

            // The old value has to be read before the save. This also loads the company, so a
            // missing company fails before anything is written.
            var oldPasswordReuseHistory = GetPasswordReuseHistoryFor(companyId);

            companyPreferenceSettings.Preferences.Validate();

            var preferences =
                companyPreferenceSettings.Preferences.Select(p => p.ToDataTransferObject())
                    .ToList();

            repositoryAccess.SaveCompanyPreferenceList(preferences, companyPreferenceSettings.Level.ToString(), companyId);

            var newPasswordReuseHistory = GetPasswordReuseHistoryFor(companyId);

            // Example: reuse history lowered from 10 to 5 prunes stored password history to 5
            // entries for this company and for each child that inherits its settings; raising it
            // deletes nothing.
            if (newPasswordReuseHistory < oldPasswordReuseHistory)
            {
                repositoryAccess.DeleteUnusedPasswordHistory(companyId, newPasswordReuseHistory);

                foreach (var subCompany in LoadChildCompanies(companyId)
                    .Where(c => c.SecurityPreferenceLevel == PreferenceLevel.Inherit))
                {
                    repositoryAccess.DeleteUnusedPasswordHistory(subCompany.CompanyId, newPasswordReuseHistory);
                }
            }
        }

        public IEnumerable<AbstractPreference> GetDefaultPreferenceList()
        {
            // New instances are built on every call, so a caller that changes one does not affect
            // others. The list includes PasswordReuseHistoryPreference, which
            // GetPasswordReuseHistoryFor depends on when defaults are returned.
            return new List<AbstractPreference>()
                   {
                       new AllowedSpecialCharactersPreference(),
                       new ComplexPasswordPreference(),
                       new LockoutTimePreference(),
                       new MaximumLoginFailsPreference(),
                       new MinimumLowercaseCharactersPreference(),
                       new MinimumNumericCharactersPreference(),
                       new MinimumPasswordLengthPreference(),
                       new MinimumSpecialCharactersPreference(),
                       new MinimumUppercaseCharactersPreference(),
                       new PasswordAgePreference(),
                       new PasswordReuseHistoryPreference(),
                       new SessionTimeoutTimePreference()
                   };
        }

        public int LoadTotalNumberOfCompanies()
        {
            return repositoryAccess.LoadTotalNumberOfCompanies();
        }

        private int GetPasswordReuseHistoryFor(Guid companyId)
        {
            // Reads preferences at the company's own security level, falling back to the defaults
            // when nothing is stored.
            var securityPreferenceLevel = LoadCompany(companyId).SecurityPreferenceLevel;
            var companyPreferences = LoadCompanyPreferenceList(companyId, securityPreferenceLevel);

            // Single throws unless exactly one reuse-history preference is present, and
            // Int32.Parse throws if its Value is not an integer.
            return Int32.Parse(companyPreferences.Preferences.Single(p => p is PasswordReuseHistoryPreference).Value);
        }

        public Guid? GetCompanyIdByShortName(string shortName)
        {
            if (shortName == null)
            {
                throw new ArgumentNullException("shortName");
            }

            try
            {
                // Returns null when no company has this short name; more than one match comes back
                // as the DuplicateCompanyShortName reason.
                return repositoryAccess.GetCompanyIdByShortName(shortName);
            }
            catch (DataAccessException dataAccessException)
            {
                if (dataAccessException.ErrorCode == DataAccessException.ReasonType.DuplicateCompanyShortName)
                {
                    throw new CompanyBusinessException(CompanyBusinessException.ReasonType.DuplicateCompanyShortName, dataAccessException);
                }

                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.GetCompanyIdFailed, dataAccessException);
            }
            catch (Exception exception)
            {
                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.GetCompanyIdFailed, exception);
            }
        }

        public Company DeleteCompany(Guid companyId, IUser initiator)
        {
            // The company stored under the empty Guid can never be deleted.
            if (companyId == Guid.Empty)
            {
                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.SpecifiedCompanyCannotBeDeleted);
            }

            if (initiator.CompanyId == companyId)
            {
                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.UserCannotDeleteItsOwnCompany);
            }

            // now it checks if company exists, will throw exception otherwise
            var companyToDelete = LoadCompany(companyId);

            // A service user may delete only a company whose CreatorId matches its own user id;
            // other roles pass this check.
            if (initiator.Role == UserRole.ServiceUser && companyToDelete.CreatorId != initiator.UserId)
            {
                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.ServiceUserCanOnlyDeleteCompanyThatIsCreatedByItself);
            }

            try
            {
                // Returns the company loaded before the delete, so the caller still has its data
                // afterwards. Checks made before the try block propagate unwrapped.
                repositoryAccess.DeleteCompany(companyId);
                return companyToDelete;
            }
            catch (Exception exception)
            {
                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.DeleteCompanyFailed, exception);
            }
        }

        public List<Guid> GetCompanyIdsByCompanyName(string companyName)
        {
            // Null or empty names are rejected, but a name of only whitespace is passed on.
            if (string.IsNullOrEmpty(companyName))
            {
                throw new ArgumentException("companyName");
            }

            try
            {
                return repositoryAccess.GetCompanyIdsByCompanyName(companyName);
            }
            catch (Exception exception)
            {
                throw new CompanyBusinessException(CompanyBusinessException.ReasonType.GetCompanyIdFailed, exception);
            }
        }

        public bool Exists(Guid companyId)
        {
            // The empty Guid counts as absent without a query, and a missing company gives false
            // instead of the exception LoadCompany throws.
            if (companyId == Guid.Empty)
            {
                return false;
            }

            var company = repositoryAccess.LoadCompany(companyId);

            return company != null;
        }
    }
}
