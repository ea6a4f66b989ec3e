using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.SQL
{
    using RestoreOptions = TalviVel.Shared.AgentAPI.SOAP.RestoreOptions;

    /// <summary>
    /// Restore of SQL Server databases: under their own or another name, over existing databases
    /// or not, with or without recovery, their files in the instance's folder or another one.
    /// The mount mode is the share of the safeset.
    /// </summary>
    [Serializable]
    public class SQLRestoreOptions : AbstractRestoreOptions
    {
        internal const string AlternateDatabaseNameParameter = "AlternateDatabaseName";
        internal const string NoRecoveryParameter = "NoRecovery";

        private SQLRestoreMode restoreMode = SQLRestoreMode.SQL;

        internal SQLRestoreOptions(DataSourceType dataSourceType)
        {
            restoreSelectionItems = new RestoreSelectionItemCollection(dataSourceType);
        }

        public SQLRestoreMode RestoreMode
        {
            get
            {
                return IsMount ? SQLRestoreMode.MOUNT : restoreMode;
            }

            set
            {
                IsMount = value == SQLRestoreMode.MOUNT;
                if (!IsMount && restoreMode != value)
                {
                    restoreMode = value;
                    NotifyPropertyChanged("RestoreMode");
                }
            }
        }

        public bool RestoreToOriginalLocation { get; set; }

        public bool RestoreWithOriginalName { get; set; }

        public bool NoRecovery { get; set; }

        public bool OverwriteExistingDatabases { get; set; }

        public string AlternateDatabaseName { get; set; }

        public string AlternatePath { get; set; }

        internal override void AddToSoapObject(RestoreOptions restoreOptions)
        {
            JobSource dataSource = restoreOptions.dataSources[0];
            restoreOptions.ExistingFileAction = (OverwriteExistingDatabases ? RestoreCollisionAction.OVERWRITE_EXISTING : RestoreCollisionAction.RENAME_INCOMING).ToString();
            dataSource.UseOriginalDirectories = RestoreToOriginalLocation;
            if (!RestoreToOriginalLocation)
            {
                restoreOptions.destination = AlternatePath;
            }

            PairList parameters = new PairList { entries = dataSource.parameters };
            parameters[NoRecoveryParameter] = NoRecovery.ToString().ToLowerInvariant();
            if (!RestoreWithOriginalName)
            {
                parameters[AlternateDatabaseNameParameter] = AlternateDatabaseName;
            }

            dataSource.parameters = parameters.entries;
        }
    }
}
