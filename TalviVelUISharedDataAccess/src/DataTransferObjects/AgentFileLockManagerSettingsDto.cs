/*
 * Holds file lock manager settings and converts them into a SOAP FileLockManagerSettings. Missing
 * numeric values become 0, and strings pass through unchanged, with null staying null.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class AgentFileLockManagerSettingsDto
    {
        public int id;
        public string name;
        public string abortOptions;
        public string cacheFileLocation;
        public int? cacheSize;
        public int? activityTimeout;
        public int? quiescentWaitPeriod;
        public DateTime createdOn;
        public DateTime lastUpdatedOn;

        public FileLockManagerSettings ToSoapObject()
        {

            // Each nullable number collapses to 0 when absent: a null cacheSize is sent as 0, and
            // 512 is sent as 512. The id and the timestamps are not sent.
            FileLockManagerSettings soapObject = new FileLockManagerSettings
            {
                abortOptions = abortOptions,
                activityTimeout = activityTimeout.HasValue ? activityTimeout.Value : 0,
                cacheFileLocation = cacheFileLocation,
                cacheSize = cacheSize.HasValue ? cacheSize.Value : 0,
                name = name,
                quiescentWaitPeriod = quiescentWaitPeriod.HasValue ? quiescentWaitPeriod.Value : 0
            };
            return soapObject;

        }
    }
}
