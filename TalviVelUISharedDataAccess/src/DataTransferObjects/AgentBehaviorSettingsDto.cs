/*
 * Holds stored agent behavior settings and copies them into a SOAP AgentBehaviorSettings. The id,
 * createdOn and lastUpdatedOn stay behind and are not sent.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class AgentBehaviorSettingsDto
    {
        public int id;
        public short networkDetectionInterval;
        public bool preventShutdown;
        public bool promptPreventShutdown;
        public bool promptForBackupOnShutdown;
        public bool preventSleep;
        public bool restartFailedJobs;
        public bool promptRestartFailedJobs;
        public bool restartMissedJobs;
        public bool promptRestartMissedJobs;
        public bool useBackupController;
        public DateTime createdOn;
        public DateTime lastUpdatedOn;

        public AgentBehaviorSettings ToSoapObject()
        {
            // The interval goes from short to uint through an explicit cast. In the default
            // unchecked context, a negative value such as -1 becomes 4294967295 instead of
            // throwing. The flags are copied one for one.
            AgentBehaviorSettings soapObject = new AgentBehaviorSettings
            {
                networkDetectionInterval = (uint)networkDetectionInterval,
                preventShutdown = preventShutdown,
                preventSleep = preventSleep,
                promptForBackupOnShutdown = promptForBackupOnShutdown,
                promptPreventShutdown = promptPreventShutdown,
                promptRestartFailedJobs = promptRestartFailedJobs,
                promptRestartMissedJobs = promptRestartMissedJobs,
                restartFailedJobs = restartFailedJobs,
                restartMissedJobs = restartMissedJobs,
                useBackupController = useBackupController
            };
            return soapObject;
        }
    }
}
