using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database
{
    /// <summary>
    /// The site management database: its data context and the site settings read from it.
    /// </summary>
    public interface ISiteManagementDatabase
    {
        IDataContextAccess GetDataContext();
        string GetFileHostPublicUrl();
        FileHostUncLocationDataDto GetFileHostUncLocationData();
        int? GetSkippedRateLifeDurationInDays();
    }
}
