/*
 * Converts a file lock manager's SOAP settings into editable properties and back. The constructor
 * parses the abort action and cache location strings into enums and copies the numeric and text
 * fields. ToSoapObject writes enum names back as strings, after checking the agent kept from
 * construction for log-and-abort support.
 */
using System;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.Utility;
using TalviVel.Shared;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    [Serializable]
    public class FileLockManagerSettings
    {
        IAgentInternal agent;

        internal FileLockManagerSettings(TalviVel.Shared.AgentAPI.SOAP.FileLockManagerSettings source, IAgentInternal agent)
        {
        	AbortProcessingOptions = UI.Shared.Utility.EnumParser.Parse(source.abortOptions, FileLockManagerAbortAction.UNDEFINED);
            // Null or any casing of "UNKNOWN" maps to UNDEFINED; any other text must match an enum
            // name exactly, since Enum.Parse here is case-sensitive and throws ArgumentException
            // for unmatched text.
            if (source.cacheFileLocation == null || source.cacheFileLocation.ToUpper() == "UNKNOWN")
            {
                CacheFileLocation = FileLockManagerCacheLocation.UNDEFINED;
            }
            else
            {
                CacheFileLocation = (FileLockManagerCacheLocation)Enum.Parse(typeof(FileLockManagerCacheLocation), source.cacheFileLocation);
            }
            CacheFileSize = source.cacheSize;
            InactivityTimeout = source.activityTimeout;
            License = source.license;
            Name = source.name;
            QuiescentWaitPeriod = source.quiescentWaitPeriod;
            this.agent = agent;       	
        }

        public FileLockManagerAbortAction AbortProcessingOptions { get; set; }
        public int InactivityTimeout { get; set; }
        public FileLockManagerCacheLocation CacheFileLocation { get; set; }
        public int CacheFileSize { get; set; }
        public string License { get; set; }
        public string Name { get; set; }
        public int QuiescentWaitPeriod { get; set; }

        internal TalviVel.Shared.AgentAPI.SOAP.FileLockManagerSettings ToSoapObject()
        {
            // LOG_AND_ABORT is refused before any SOAP object is built when the agent's features
            // lack SupportsExposeLogOptions; every other abort action is sent as is.
            if ((AbortProcessingOptions == FileLockManagerAbortAction.LOG_AND_ABORT) && (!agent.AgentFeatures.SupportsExposeLogOptions))
            {
                throw new FileLockManagerSettingsBusinessException(FileLockManagerSettingsBusinessException.ReasonType.ExposeLogOptionsNotSupported);
            }

            // Enum ToString yields the member name, so a CacheFileLocation of UNDEFINED is sent as
            // "UNDEFINED", not as the "UNKNOWN" that was read in.
            return new TalviVel.Shared.AgentAPI.SOAP.FileLockManagerSettings()
            {
                abortOptions = AbortProcessingOptions.ToString(),
                activityTimeout = (int)InactivityTimeout,
                cacheFileLocation = CacheFileLocation.ToString(),
                cacheSize = (int)CacheFileSize,
                license = License,
                name = Name,
                quiescentWaitPeriod = (int)QuiescentWaitPeriod
            };
        }
    }
    
}
