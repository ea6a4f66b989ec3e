using System.Globalization;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Base of the commands that build company DTOs, which carry the site's vault deletion grace
    /// period.
    /// </summary>
    public abstract class LoadCompanyCommandBase
    {
        /// <summary>
        /// The "VaultDeletionGracePeriodDays" site setting, read through the user management
        /// context; Single throws when it is missing.
        /// </summary>
        protected double GetScheduledVaultDeletionGracePeriod(IDataContextAccess dataContextAccess)
        {
            var value = dataContextAccess.GetTable<SiteConfigurationForUserManagement>()
                .Where(sc => sc.ConfigKey == "VaultDeletionGracePeriodDays").Select(sc => sc.ConfigValue).Single();
            return double.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
