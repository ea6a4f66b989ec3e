using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore.VIMG
{
    using RestoreOptions = TalviVel.Shared.AgentAPI.SOAP.RestoreOptions;

    /// <summary>
    /// Restore of volume images: to the original volume or another location; with SQL volumes,
    /// the databases on them are restored too, each named by its address in RestoreAppData.
    /// </summary>
    [Serializable]
    public class VIMGRestoreOptions : AbstractRestoreOptions
    {
        /// <summary>
        /// Start of the address of a database on a restored volume: prefix\drive\database.
        /// </summary>
        public const string VolumeImageSqlDatabasePrefix = "SQLDB";

        public VIMGRestoreOptions()
        {
            restoreSelectionItems = new RestoreSelectionItemCollection(DataSourceType.VolumeImage);
            RestoreAppData = new List<string>();
        }

        public bool RestoreToOriginalLocation { get; set; }

        public bool RestoreWithOriginalName { get; set; }

        public AlternateLocationOptions AlternateLocationOptions { get; set; }

        public string AlternatePath { get; set; }

        public bool IncludeSqlVolumes { get; set; }

        public List<string> RestoreAppData { get; private set; }

        internal override void AddToSoapObject(RestoreOptions restoreOptions)
        {
            JobSource dataSource = restoreOptions.dataSources[0];
            dataSource.UseOriginalDirectories = RestoreToOriginalLocation;
            if (!RestoreToOriginalLocation)
            {
                restoreOptions.destination = AlternatePath;
                dataSource.CreateSubDirectories = AlternateLocationOptions != null && AlternateLocationOptions.CreateSubdirectories;
            }

            if (RestoreAppData.Count > 0)
            {
                JobSource sqlSource = new JobSource(DataSourceType.VolumeImageSqlVolume);
                sqlSource.include = RestoreAppData.Select(address => new ObjectSelector { specs = new[] { new ObjectSpec(ObjectType.SQLDatabase, address) } }).ToArray();
                restoreOptions.dataSources = restoreOptions.dataSources.Concat(new[] { sqlSource }).ToArray();
            }
        }
    }
}
