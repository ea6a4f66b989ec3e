/*
 * Represents a company record, built either from a LINQ Company entity or from a data reader row.
 * The entity constructor also takes a vault-deletion grace period. It copies the distinct vault
 * types of the company's vault profiles and can wrap one level of child companies.
 * SecurityPreferenceLevel has a private setter, so only these constructors assign it.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using TalviVel.UI.Shared.DataAccess.Helpers;
    using TalviVel.UI.Shared.DataAccess.Linq;

    public class CompanyDto
    {
        public Guid CompanyId { get; set; }

        public string CompanyName { get; set; }

        public string Contact { get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Country { get; set; }

        public string Phone { get; set; }

        public string Fax { get; set; }

        public string Email { get; set; }

        public DateTime CreatedOn { get; set; }

        public string WRAccessLevel { get; set; }

        public bool Disabled { get; set; }

        public string RetentionOverride { get; set; }

        public string ExternalAccountId { get; set; }

        public Guid ParentCompanyId { get; set; }

        public string VaultReportGroupName { get; set; }

        public bool AllowChildCompanies { get; set; }

        public string SecurityPreferenceLevel
        {
            get;
            private set;
        }

        public bool AdminCanOverrideCompanyPreference { get; set; }

        public Guid CreatorId { get; set; }

        /// <summary>
        /// Internal setter: outside this assembly the list can be read and changed in place but not
        /// replaced.
        /// </summary>
        public List<string> AssociatedVaultTypes { get; internal set; }

        public int? CloudStorageLimitInGb { get; set; }

        public double ScheduledVaultDeletionGracePeriodInDays { get; set; }

        /// <summary>
        /// Null when the entity constructor received no child list, and from the other
        /// constructors. Each child built by the entity constructor gets an empty list instead.
        /// </summary>
        public List<CompanyDto> ChildCompanies { get; set; }

        /// <summary>
        /// childCompanies is optional. Each child becomes a CompanyDto with the same grace period
        /// and an empty child list, so the hierarchy stops at one level: grandchildren are never
        /// loaded.
        /// </summary>
        public CompanyDto(
            Company company,
            double scheduledVaultDeletionGracePeriodInDays,
            List<Company> childCompanies = null)
        {
            this.CompanyId = company.CompanyID;
            this.CompanyName = company.CompanyName;
            this.Contact = company.Contact;
            this.AddressLine1 = company.AddressLine1;
            this.AddressLine2 = company.AddressLine2;
            this.City = company.City;
            this.State = company.State;
            this.Country = company.Country;
            this.Phone = company.Phone;
            this.Fax = company.Fax;
            this.Email = company.Email;
            this.CreatedOn = company.CreatedOn;
            this.WRAccessLevel = company.WRAccessLevel;
            this.Disabled = company.Disabled;
            this.RetentionOverride = company.RetentionOverride;
            this.ExternalAccountId = company.ExternalAccountID;
            // A missing parent is stored as Guid.Empty, because this property is a non-nullable
            // Guid.
            this.ParentCompanyId = company.ParentCompanyID.HasValue ? company.ParentCompanyID.Value : Guid.Empty;
            this.VaultReportGroupName = company.VaultReportGroupName;
            this.AllowChildCompanies = company.AllowChildCompanies;
            this.SecurityPreferenceLevel = company.SecurityPreferenceLevel;
            this.AdminCanOverrideCompanyPreference = company.AdminCanOverrideCompanyPreference;
            this.CreatorId = company.CreatorId;
            // Starts as an empty list, so the property is never null here, even when the company
            // has no vault profiles.
            this.AssociatedVaultTypes = new List<string>();
            this.CloudStorageLimitInGb = company.CloudStorageLimitInGb;
            this.ScheduledVaultDeletionGracePeriodInDays = scheduledVaultDeletionGracePeriodInDays;

            this.ChildCompanies = childCompanies != null
                ? childCompanies.Select(
                    c => new CompanyDto(c, scheduledVaultDeletionGracePeriodInDays, new List<Company>())).ToList()
                : null;

            if (company.VaultProfiles != null)
            {
                // Duplicate vault types collapse to one: profiles of types A, B and A give two
                // entries, A and B.
                this.AssociatedVaultTypes = company.VaultProfiles.Select(vp => vp.VaultType).Distinct().ToList();
            }
        }

        /// <summary>
        /// Reads columns by name. AssociatedVaultTypes and ChildCompanies stay null and the grace
        /// period stays 0, unlike in the entity constructor.
        /// </summary>
        public CompanyDto(IDataReader dataReader)
        {
            this.CompanyId = SqlHelper.GetGuid(dataReader, "CompanyId");
            this.CompanyName = SqlHelper.GetString(dataReader, "CompanyName");
            this.Contact = SqlHelper.GetString(dataReader, "Contact");
            this.AddressLine1 = SqlHelper.GetString(dataReader, "AddressLine1");
            this.AddressLine2 = SqlHelper.GetString(dataReader, "AddressLine2");
            this.City = SqlHelper.GetString(dataReader, "City");
            this.State = SqlHelper.GetString(dataReader, "State");
            this.Country = SqlHelper.GetString(dataReader, "Country");
            this.Phone = SqlHelper.GetString(dataReader, "Phone");
            this.Fax = SqlHelper.GetString(dataReader, "Fax");
            this.Email = SqlHelper.GetString(dataReader, "Email");
            // CreatedOn and Disabled are cast directly, unlike the other columns, so a DBNull in
            // either throws InvalidCastException.
            this.CreatedOn = (DateTime)dataReader["CreatedOn"];
            this.WRAccessLevel = SqlHelper.GetString(dataReader, "WRAccessLevel");
            this.Disabled = (bool)dataReader["Disabled"];
            this.RetentionOverride = SqlHelper.GetString(dataReader, "RetentionOverride");
            this.ExternalAccountId = SqlHelper.GetString(dataReader, "ExternalAccountId");
            this.ParentCompanyId = SqlHelper.GetGuid(dataReader, "ParentCompanyId");
            this.VaultReportGroupName = SqlHelper.GetString(dataReader, "VaultReportGroupName");
            this.AllowChildCompanies = SqlHelper.GetBoolean(dataReader, "AllowChildCompanies");
            this.SecurityPreferenceLevel = SqlHelper.GetString(dataReader, "SecurityPreferenceLevel");
            this.AdminCanOverrideCompanyPreference = SqlHelper.GetBoolean(dataReader, "AdminCanOverrideCompanyPreference");
            this.CreatorId = SqlHelper.GetGuid(dataReader, "CreatorId");
            this.CloudStorageLimitInGb = SqlHelper.GetInt(dataReader, "CloudStorageLimitInGb");
        }

        /// <summary>
        /// Leaves everything at defaults, including a null AssociatedVaultTypes.
        /// </summary>
        public CompanyDto()
        {
        }
    }
}
