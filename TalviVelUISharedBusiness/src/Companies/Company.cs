namespace TalviVel.UI.Shared.Business.Companies
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using UI.Shared.DataAccess.DataTransferObjects;
  using UI.Shared.Utility;
  using Constants = TalviVel.Utility.Constants;

  /// <summary>
  /// Serializable business object for a customer company. Text fields taken from a DTO are
  /// normalised to empty strings rather than null, and enum fields fall back to a default when the
  /// stored text is empty.
  /// </summary>
  [Serializable]
  public class Company
  {
    /// <summary>
    /// Applied only by the parameterless constructor. The DTO constructor copies the stored limit,
    /// which may be null.
    /// </summary>
    public static readonly int DefaultCloudStorageLimitInGb = 1024;

    private string name = "";

    /// <summary>
    /// New companies start with the default cloud storage limit. Other properties keep their type
    /// defaults until set.
    /// </summary>
    public Company()
    {
      CloudStorageLimitInGb = DefaultCloudStorageLimitInGb;
    }

    public Company(CompanyDto companyDto)
    {
      name = "";
      // The name field is reset before this check, so the null check happens before any DTO value
      // is read.
      if (companyDto == null)
      {
        throw new ArgumentNullException("companyDto");
      }

      this.CompanyId = companyDto.CompanyId;
      // This goes through the validating setter, so a DTO with a blank or whitespace name throws
      // CompanyNameCannotBeEmpty here.
      this.CompanyName = companyDto.CompanyName;
      this.Contact = companyDto.Contact ?? string.Empty;
      this.AddressLine1 = companyDto.AddressLine1 ?? string.Empty;
      this.AddressLine2 = companyDto.AddressLine2 ?? string.Empty;
      this.City = companyDto.City ?? string.Empty;
      this.State = companyDto.State ?? string.Empty;
      this.Country = companyDto.Country ?? string.Empty;
      this.Phone = companyDto.Phone ?? string.Empty;
      this.Fax = companyDto.Fax ?? string.Empty;
      this.Email = companyDto.Email ?? string.Empty;
      this.CreatedOn = companyDto.CreatedOn;
      // An empty or null stored access level maps to NO_ACCESS instead of being parsed.
      this.WRAccessLevel = string.IsNullOrEmpty(companyDto.WRAccessLevel) ? Constants.WRAccessLevel.NO_ACCESS : EnumParser.Parse<Constants.WRAccessLevel>(companyDto.WRAccessLevel);
      this.Disabled = companyDto.Disabled;
      this.RetentionOverride = string.IsNullOrEmpty(companyDto.RetentionOverride) ? Constants.RetentionOverride.DEFAULT : EnumParser.Parse<Constants.RetentionOverride>(companyDto.RetentionOverride);
      this.ExternalAccountId = companyDto.ExternalAccountId ?? string.Empty;
      this.ParentCompanyId = companyDto.ParentCompanyId;
      this.VaultReportGroupName = companyDto.VaultReportGroupName;
      this.AllowChildCompanies = companyDto.AllowChildCompanies;
      this.AdminCanOverrideCompanyPreference = companyDto.AdminCanOverrideCompanyPreference;
      // The overload with a default parameter is used, so an unparsable or missing level becomes
      // PreferenceLevel.Default.
      this.SecurityPreferenceLevel = EnumParser.Parse(companyDto.SecurityPreferenceLevel, PreferenceLevel.Default);
      this.CreatorId = companyDto.CreatorId;
      this.CloudStorageLimitInGb = companyDto.CloudStorageLimitInGb;
      this.ScheduledVaultDeletionGracePeriodInDays = companyDto.ScheduledVaultDeletionGracePeriodInDays;
      // When the DTO has no vault types, the list stays null rather than empty, so callers must
      // check for null.
      if (companyDto.AssociatedVaultTypes != null)
      {
        // Unrecognised vault type strings become Unknown rather than failing the whole load.
        this.AssociatedVaultTypes = companyDto.AssociatedVaultTypes.Select(vt => EnumParser.Parse(vt, VaultProfileVaultType.Unknown)).ToList();
      }
      // Computed once at construction. The property has no setter, so it never changes for this
      // instance.
      this.HasChildCompanies = companyDto.ChildCompanies != null && companyDto.ChildCompanies.Any();
    }

    public Guid CompanyId { get; set; }

    public string CompanyName
    {
      get
      {
        return this.name;
      }

      set
      {
        // A name made only of whitespace is rejected the same way as an empty one. Surrounding
        // spaces are stripped before the name is stored.
        if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(value.Trim()))
        {
          throw new CompanyBusinessException(CompanyBusinessException.ReasonType.CompanyNameCannotBeEmpty);
        }

        this.name = value.Trim();
      }
    }

    public string Contact { get; set; }

    public string AddressLine1 { get; set; }

    public string AddressLine2 { get; set; }

    public string City { get; set; }

    public string State { get; set; }

    public string Country { get; set; }

    public string Phone { get; set; }

    public string Fax { get; set; }

    public string Email { get; set; }

    // Used to display formatted date like "Preview report" page.
    public DateTime CreatedOn { get; set; }

    // Used to store Windows Registry company access level.
    public Constants.WRAccessLevel WRAccessLevel { get; set; }

    // Used to store the disabled status.
    public bool Disabled { get; set; }

    // Used to store company retention preference.
    // None - indicates to use the instance/org remote file version retention settings.
    // Enabled - indicates to use unlimited file versions retention.
    // Disabled - indicates to set remote file versions retention to 0.
    // The admin sets this via the AddCompany or SaveCompanyDetails Mangement API.
    // When modifying a file using the backup Agent, one of the limits (GFS, count pruning, age pruning) is set to 0.
    // If the admin has disabled retention (RetentionOverride = Disabled), then the agent will respect this override and disable retention (this might have been previously done before the admin changed the setting)
    // If retention is enabled, then the agent will queery the cloud for the company RetentionOverride value.
    // If = None, then the agent will use the per VSA/org settings
    // If = Enabled, then the agent will disable retention (unlimited file versions retention) (this might have been previously done before the admin changed the setting)
    public Constants.RetentionOverride RetentionOverride { get; set; }

    // It's used to track what CRM account ID is associated with this particular company.
    public string ExternalAccountId { get; set; }

    // It's the GuiId of Parent Company. Admin must provide it in order to create child company. Empty value stands for no parent company defined.
    public Guid ParentCompanyId { get; set; }

    // It stores the name of Vault Report Group Applies, This field is required by the vendor to track the name of the group.
    public string VaultReportGroupName { get; set; }

    // Used to specify whether this company allows creation of child companies or not. It's ignored when ParentCompanyId is specified, in that case create child company request always considered as valid.
    public bool AllowChildCompanies { get; set; }

    // Used to determine whether company is WebCC Admin company (TalviVel use only).
    // If it's WebCC Admin company then it's GUID (CompanyId) is empty string, otherwise it's not empty.
    public bool IsWebCCAdminCompany
    {
      get
      {
        // An empty CompanyId is the only marker for the admin company, so a new Company whose id
        // has not been assigned also reports true.
        return this.CompanyId == Guid.Empty;
      }
    }

    /// <summary>
    /// Read-only. It is set only by the DTO constructor, so a Company built with the parameterless
    /// constructor always reports false.
    /// </summary>
    public bool HasChildCompanies { get; }

    // Used to indicate if administrators can override this company's preference settings.
    // Used/valid ONLY for a parent company and ONLY if that parent is a company setting security policies for itself.
    public bool AdminCanOverrideCompanyPreference { get; set; }

    // The security preference level of this company. The preference level determines where the company obtains
    // its password security preferences (instance vs company). If a company obtains its password preferences
    // from its parent company, this setting is ignored.
    public PreferenceLevel SecurityPreferenceLevel { get; set; }

    // It's GetUserID of GetUserIdMethod called by Management API subsystem to get Guid of user who create/modified this company.
    public Guid CreatorId { get; set; }

    // Associated profile types
    public List<VaultProfileVaultType> AssociatedVaultTypes { get; internal set; }

    // Cloud storage limit in Gb. Only cloud associated companies have this.
    public int? CloudStorageLimitInGb { get; set; }

    // companies deletion grace period in days
    public double ScheduledVaultDeletionGracePeriodInDays { get; set; }

    // Indicates the desired language of correspondences sent on behalf of the company.
    // E.g. Reports sent to admin upon VSA registration would be in the language defined in this property.
    public string EmailLanguage { get; set; }

    /// <summary>
    /// Enums are written back as their names, matching the parsing in the constructor. A value
    /// absent from this initializer is left at the DTO's default.
    /// </summary>
    public CompanyDto ToDataTransferObject()
    {
      return new CompanyDto
      {
        CompanyId = this.CompanyId,
        CompanyName = this.CompanyName,
        Contact = this.Contact,
        AddressLine1 = this.AddressLine1,
        AddressLine2 = this.AddressLine2,
        City = this.City,
        State = this.State,
        Country = this.Country,
        Phone = this.Phone,
        Fax = this.Fax,
        Email = this.Email,
        CreatedOn = this.CreatedOn,
        WRAccessLevel = this.WRAccessLevel.ToString(),
        Disabled = this.Disabled,
        RetentionOverride = this.RetentionOverride.ToString(),
        ExternalAccountId = this.ExternalAccountId,
        ParentCompanyId = this.ParentCompanyId,
        VaultReportGroupName = this.VaultReportGroupName,
        AllowChildCompanies = this.AllowChildCompanies,
        AdminCanOverrideCompanyPreference = this.AdminCanOverrideCompanyPreference,
        CreatorId = this.CreatorId,
        CloudStorageLimitInGb = this.CloudStorageLimitInGb
      };
    }
  }
}
