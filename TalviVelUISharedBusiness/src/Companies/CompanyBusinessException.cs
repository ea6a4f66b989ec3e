namespace TalviVel.UI.Shared.Business.Companies
{
  using System;
  using UI.Shared.Business.Common;

  /// <summary>
  /// Reason values double as resource keys for the localized message, so renaming a member needs a
  /// matching resource entry.
  /// </summary>
  public class CompanyBusinessException : BusinessException<CompanyBusinessException.ReasonType>
  {
    public CompanyBusinessException(ReasonType reasonType) : this(reasonType, null)
    {
    }

    public CompanyBusinessException(ReasonType reasonType, Exception innerException) : base(reasonType, innerException)
    {
    }

    public enum ReasonType
    {
      // Operation can not continue because company with 
      // child companies cannot have associated parent company.
      CompanyWithChildCompaniesCannotHaveParentCompany,

      // Operation can not continue because company with 
      // child companies cannot have setting that allows child companies.
      CompanyWithChildCompaniesCannotHaveAllowChildCompaniesEqualToFalse,
      /// <summary>
      /// The members below carry no comment. Their resource key is the member name, so keep names
      /// stable.
      /// </summary>
      DuplicateCompanyShortName,
      GetCompanyIdFailed,
      DeleteCompanyFailed,
      SpecifiedCompanyCannotBeDeleted,
      UserCannotDeleteItsOwnCompany,
      ServiceUserCanOnlyDeleteCompanyThatIsCreatedByItself,
      CompanyWithSpecifiedNameAlreadyExists,
      SaveCompanyFailed,
      SpecifiedParentCompanyIsNotAllowedToHaveChildCompanies,
      OnlySingleLevelCompanyRelationshipsAllowed,
      CompanyNameCannotBeEmpty,
      CompanyNotFound,
      CompanyCloudStorageLimitCannotBeNegative,
    }
  }
}
