/*
 * Defines the UserManagement data context. The default constructor takes its connection string
 * from the project settings, and the others accept a connection string or an open connection,
 * optionally with a custom mapping source. Each property exposes the context's table for one
 * entity type.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using TalviVel.UI.Shared.DataAccess.Properties;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name="UserManagement")]
    public class UserManagementDataContext : System.Data.Linq.DataContext
    {
        /// <summary>
        /// Built once and shared by every instance that does not pass its own source, so the
        /// attribute mapping metadata is read a single time.
        /// </summary>
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// Uses the UserManagementConnectionString setting; the string-taking overload is the one
        /// DataContextAccess selects through reflection when created with this type.
        /// </summary>
        public UserManagementDataContext() :
            base(Settings.Default.UserManagementConnectionString, mappingSource)
        {}

        public UserManagementDataContext(string connection) :
            base(connection, mappingSource)
        {}

        public UserManagementDataContext(System.Data.IDbConnection connection) :
            base(connection, mappingSource)
        {}

        /// <summary>
        /// This parameter hides the static field, so the caller's mapping source is the one used.
        /// </summary>
        public UserManagementDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
            base(connection, mappingSource)
        {}

        public UserManagementDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) :
            base(connection, mappingSource)
        {}

        /// <summary>
        /// Each property calls GetTable on every access; the context hands back the same table
        /// object for a type, so all accesses share one change tracker.
        /// </summary>
        public Table<Company> Companies
        {
            get
            {
                return this.GetTable<Company>();
            }
        }

        public Table<UserCompany> UserCompanies
        {
            get
            {
                return this.GetTable<UserCompany>();
            }
        }

        public Table<User> Users
        {
            get
            {
                return this.GetTable<User>();
            }
        }

        public Table<User_VaultProfile> User_VaultProfiles
        {
            get
            {
                return this.GetTable<User_VaultProfile>();
            }
        }

        public Table<Appliance> Appliances
        {
            get
            {
                return this.GetTable<Appliance>();
            }
        }

        public Table<SiteConfigurationForUserManagement> SiteConfigurationForUserManagements
        {
            get
            {
                return this.GetTable<SiteConfigurationForUserManagement>();
            }
        }

        public Table<VaultProfile> VaultProfiles
        {
            get
            {
                return this.GetTable<VaultProfile>();
            }
        }
    }
}
