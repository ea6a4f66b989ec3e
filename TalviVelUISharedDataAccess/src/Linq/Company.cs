using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
	/// <summary>
	/// One row of dbo.Company in the user management database, with the company's vault profiles
	/// and users. A company with no parent has a null ParentCompanyID.
	/// </summary>
	[Table(Name="dbo.Company")]
	public class Company
	{
		private EntitySet<VaultProfile> _VaultProfiles;

		private EntitySet<User> _Users;

		public Company()
		{
			this._VaultProfiles = new EntitySet<VaultProfile>(p => p.Company = this, p => p.Company = null);
			this._Users = new EntitySet<User>(u => u.Company = this, u => u.Company = null);
		}

		[Column(DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public Guid CompanyID { get; set; }

		[Column(DbType="UniqueIdentifier")]
		public Guid? ParentCompanyID { get; set; }

		[Column]
		public string CompanyName { get; set; }

		[Column]
		public string Contact { get; set; }

		[Column]
		public string AddressLine1 { get; set; }

		[Column]
		public string AddressLine2 { get; set; }

		[Column]
		public string City { get; set; }

		[Column]
		public string State { get; set; }

		[Column]
		public string Country { get; set; }

		[Column]
		public string Phone { get; set; }

		[Column]
		public string Fax { get; set; }

		[Column]
		public string Email { get; set; }

		[Column]
		public DateTime CreatedOn { get; set; }

		[Column]
		public string WRAccessLevel { get; set; }

		[Column]
		public bool Disabled { get; set; }

		[Column]
		public string RetentionOverride { get; set; }

		[Column]
		public string ExternalAccountID { get; set; }

		[Column]
		public string VaultReportGroupName { get; set; }

		[Column]
		public bool AllowChildCompanies { get; set; }

		[Column]
		public string SecurityPreferenceLevel { get; set; }

		[Column]
		public bool AdminCanOverrideCompanyPreference { get; set; }

		[Column]
		public Guid CreatorId { get; set; }

		[Column]
		public int? CloudStorageLimitInGb { get; set; }

		[Association(Name="Company_VaultProfile", Storage="_VaultProfiles", ThisKey="CompanyID", OtherKey="CompanyID")]
		public EntitySet<VaultProfile> VaultProfiles
		{
			get { return this._VaultProfiles; }
			set { this._VaultProfiles.Assign(value); }
		}

		[Association(Name="Company_User", Storage="_Users", ThisKey="CompanyID", OtherKey="CompanyID")]
		public EntitySet<User> Users
		{
			get { return this._Users; }
			set { this._Users.Assign(value); }
		}
	}

	/// <summary>
	/// Links a user to a further company the user may manage (dbo.UserCompany).
	/// </summary>
	[Table(Name="dbo.UserCompany")]
	public class UserCompany
	{
		private EntityRef<User> _User;

		[Column(DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public Guid UserID { get; set; }

		[Column(DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public Guid CompanyID { get; set; }

		[Association(Name="User_UserCompany", Storage="_User", ThisKey="UserID", OtherKey="UserID", IsForeignKey=true)]
		public User User
		{
			get { return this._User.Entity; }
			set { this._User.Entity = value; }
		}
	}
}
