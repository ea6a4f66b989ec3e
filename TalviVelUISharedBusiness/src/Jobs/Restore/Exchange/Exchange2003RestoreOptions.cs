using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.Exchange
{
    using RestoreOptions = TalviVel.Shared.AgentAPI.SOAP.RestoreOptions;

    /// <summary>
    /// Restore of Exchange 2003 storage groups: the logs are replayed from a temporary location,
    /// optionally rolling forward, and a hard recovery can be started at the end.
    /// </summary>
    [Serializable]
    public class Exchange2003RestoreOptions : AbstractRestoreOptions
    {
        internal const string RollForwardParameter = "RollForward";
        internal const string StartHardRecoveryParameter = "StartHardRecovery";

        internal Exchange2003RestoreOptions()
        {
            restoreSelectionItems = new RestoreSelectionItemCollection(DataSourceType.MSExchangeDSA);
        }

        public bool RestoreToOriginalLocation { get; set; }

        public bool RollForward { get; set; }

        public bool StartHardRecovery { get; set; }

        public string TemporaryLogFileLocation { get; set; }

        public override void Validate()
        {
            base.Validate();
            if (!IsMount && string.IsNullOrEmpty(TemporaryLogFileLocation))
            {
                throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.ExchangeTemporaryLogFileLocationMissing);
            }
        }

        internal override void AddToSoapObject(RestoreOptions restoreOptions)
        {
            JobSource dataSource = restoreOptions.dataSources[0];
            dataSource.UseOriginalDirectories = RestoreToOriginalLocation;
            restoreOptions.destination = TemporaryLogFileLocation;
            PairList parameters = new PairList { entries = dataSource.parameters };
            parameters[RollForwardParameter] = RollForward.ToString().ToLowerInvariant();
            parameters[StartHardRecoveryParameter] = StartHardRecovery.ToString().ToLowerInvariant();
            dataSource.parameters = parameters.entries;
        }
    }
}
