/*
 * Restore options for UNC shares: file restore settings with a UNC selection collection and
 * verbose file logging by default. It adds an optional alternate destination folder and
 * credentials copied onto every data source.
 */
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Log;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	using RestoreOptions = TalviVel.Shared.AgentAPI.SOAP.RestoreOptions;

	[System.Serializable]
	public class UNCRestoreOptions : LocalFileRestoreOptions
	{
		public UNCRestoreOptions()
		{
			RestoreToOriginalLocation = true;
			// Replaces the Files collection the base constructor created, so DataSourceType and
			// the collection both say UNC.
			restoreSelectionItems = new RestoreSelectionItemCollection(DataSourceType.UNC);
			LogDetailLevel = new TalviVel.UI.Shared.Business.Jobs.Log.LogDetailLevel(JobLogLevel.VerboseFile);
		}
		
		public string Destination
		{
			set
			{
				// Null or empty values are ignored, leaving any earlier alternate location in
				// place.
				if (!string.IsNullOrEmpty(value))
				{
					AlternateLocationOptions = new AlternateLocationOptions(new Folder(value), true);
				}
			}
		}
		
		public NetworkShareCredentials DestinationCredentials { get;set; }

		internal override void ToSoapDataSourceType(JobSource jobSource)
		{
			jobSource.dataSource = DataSourceType.UNC.ToString();
		}
		public override DataSourceType DataSourceType
		{
			get { return DataSourceType.UNC; }
		}

		protected void AddCredentials(RestoreOptions restoreOptions)
		{
			//INFO: Restore credentials actually belong to the data source
			if ( DestinationCredentials != null )
			{
				foreach ( var jobSource in restoreOptions.dataSources )
					jobSource.credentials = new[] { DestinationCredentials.ToSoapObject() };
			}
		}

      internal override void AddToSoapObject(RestoreOptions restoreOptions)
		{
			// Base settings go first, then credentials. The credentials are added to every data
			// source only when DestinationCredentials is set.
			base.AddToSoapObject(restoreOptions);
			AddCredentials(restoreOptions);
		}
	}
}
