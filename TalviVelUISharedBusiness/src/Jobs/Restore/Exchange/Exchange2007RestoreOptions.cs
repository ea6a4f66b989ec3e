using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.Exchange
{
    using RestoreOptions = TalviVel.Shared.AgentAPI.SOAP.RestoreOptions;

    /// <summary>
    /// Restore of Exchange VSS databases, to their own database or to another one (such as a
    /// recovery database), with a hard recovery at the end if asked.
    /// </summary>
    [Serializable]
    public class Exchange2007RestoreOptions : AbstractRestoreOptions
    {
        internal const string AlternateDatabaseParameter = "AlternateDatabase";
        internal const string StartHardRecoveryParameter = "StartHardRecovery";

        internal Exchange2007RestoreOptions()
            : this(DataSourceType.MSExchangeVss)
        {
        }

        protected Exchange2007RestoreOptions(DataSourceType dataSourceType)
        {
            restoreSelectionItems = new RestoreSelectionItemCollection(dataSourceType);
        }

        public bool RestoreToOriginalLocation { get; set; }

        public bool RestoreToAlternateDatabase { get; set; }

        public string AlternateDatabase { get; set; }

        public bool StartHardRecovery { get; set; }

        public override void Validate()
        {
            base.Validate();
            if (RestoreToAlternateDatabase && string.IsNullOrEmpty(AlternateDatabase))
            {
                throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.ExchangeAlternateDatabaseMissing);
            }
        }

        internal override void AddToSoapObject(RestoreOptions restoreOptions)
        {
            JobSource dataSource = restoreOptions.dataSources[0];
            dataSource.UseOriginalDirectories = RestoreToOriginalLocation;
            PairList parameters = new PairList { entries = dataSource.parameters };
            parameters[StartHardRecoveryParameter] = StartHardRecovery.ToString().ToLowerInvariant();
            if (RestoreToAlternateDatabase)
            {
                parameters[AlternateDatabaseParameter] = AlternateDatabase;
            }

            dataSource.parameters = parameters.entries;
        }
    }
}
