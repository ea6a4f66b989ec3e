using System;

using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Resources;

using SOAPConstants = TalviVel.Shared.Constants;
using SOAPDataset = TalviVel.Shared.AgentAPI.SOAP.Dataset;
using SOAPDatasetSelections = TalviVel.Shared.AgentAPI.SOAP.DatasetSelections;

namespace TalviVel.UI.Shared.Business.Datasets
{
	/// <summary>
	/// <para>This class represents a grouping of criteria pertaining to inclusions for a given
	/// <see cref="Dataset"/>.</para>
	/// <para><b>Exception Notes:</b> If a given <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetIncludeCriteria"/> is invalid then all
	/// methods that raise exceptions will also not work. Be sure to check once if a
	/// <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetIncludeCriteria"/> is invalid.</para>
	/// </summary>
	public class DatasetIncludeCriteria : BusinessObject, ISnapshotable
	{

		#region Fields

		private IncludeFolderCollection folderCollection;
		private PatternCollection patternCollection;
		private SOAPDatasetSelections soapObject;
		private DatasetIncludeCriteria snapshot;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Instantiates a new <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetIncludeCriteria"/>.
		/// </summary>
		/// <param name="datasetSelections"><see cref="TalviVel.Shared.AgentAPI.SOAP.DatasetSelections"/> to store.</param>
		internal DatasetIncludeCriteria( SOAPDatasetSelections datasetSelections )
		{
			// Unlike the exclude criteria, a null selection or a mode other than Include throws
			// here.
			if( datasetSelections == null )
			{
				throw new ArgumentNullException( "datasetSelections" );
			}
			if( datasetSelections.SelectionMode != SOAPConstants.DatasetSelectionMode.Include )
			{
				throw new ArgumentException( "Invalid include selection mode: " + datasetSelections.SelectionMode.ToString(),
					"datasetSelections.selectionMode" );
			}

			this.soapObject = datasetSelections;
			if( datasetSelections.folders != null )
			{
				folderCollection = new IncludeFolderCollection( datasetSelections.folders );
			}
			else
			{
				folderCollection = new IncludeFolderCollection();
			}
			// Extensions are passed through unchecked, so it is up to PatternCollection to accept
			// null.
			this.patternCollection = new PatternCollection( datasetSelections.extensions );

			this.snapshot = null;
		}

		/// <summary>
		/// New criteria start with no folders and the single pattern "*.*".
		/// </summary>
		internal DatasetIncludeCriteria()
		{
			soapObject = new SOAPDatasetSelections();
			soapObject.SelectionMode = SOAPConstants.DatasetSelectionMode.Include;
			folderCollection = new IncludeFolderCollection();
			patternCollection = new PatternCollection();
			patternCollection.Add(new Pattern("*.*"));
			this.snapshot = null;
		}

		internal DatasetIncludeCriteria( DatasetIncludeCriteria other )
		{
			this.folderCollection = new IncludeFolderCollection( other.folderCollection );
			this.patternCollection = new PatternCollection( other.patternCollection );
			this.soapObject = TalviVel.Shared.Cloner.Clone<SOAPDatasetSelections>( other.soapObject );
			this.snapshot = null;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Retrieves the collection of folders from the given
		/// <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetIncludeCriteria"/>.
		/// </summary>
		/// <value>The collection of folders to be included.</value>
		public IncludeFolderCollection Folders
		{
			get
			{
				return this.folderCollection;
			}
		}

		/// <summary>
		/// Retrieves the collection of file extensions (patterns) from the given
		/// <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetIncludeCriteria"/>.
		/// </summary>
		/// <value>The collection of file extensions (patterns) to be included.</value>
		public PatternCollection Patterns
		{
			get
			{
				return this.patternCollection;
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Retrieves the <see cref="TalviVel.Shared.AgentAPI.SOAP.DatasetSelections"/> that map to the
		/// current <see cref="DatasetIncludeCriteria"/>.
		/// </summary>
		/// <returns>A <see cref="TalviVel.Shared.AgentAPI.SOAP.DatasetSelections"/> that represents the current
		/// <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetIncludeCriteria"/>.</returns>
		internal SOAPDatasetSelections ToSoapObject()
		{
			SOAPDatasetSelections clonedSoapObject = TalviVel.Shared.Cloner.Clone<SOAPDatasetSelections>( this.soapObject );
			clonedSoapObject.folders = folderCollection.ToSoapObject();
			clonedSoapObject.extensions = this.patternCollection.ToSoapObject();
			return clonedSoapObject;
		}

		#endregion

		#region ISnapshotable Members

		public void TakeSnapshot()
		{
			this.snapshot = new DatasetIncludeCriteria( this );
		}

		public void ClearSnapshot()
		{
			this.snapshot = null;
		}

		/// <summary>
		/// Restores copies of the snapshot, so the snapshot's contents are never shared with the
		/// live object. The snapshot is then discarded.
		/// </summary>
		public void RevertToSnapshot()
		{
			if( this.snapshot != null )
			{
				this.folderCollection = new IncludeFolderCollection( snapshot.folderCollection );
				this.patternCollection = new PatternCollection( snapshot.patternCollection );
				this.soapObject = TalviVel.Shared.Cloner.Clone<SOAPDatasetSelections>( snapshot.soapObject );
				this.snapshot = null;
			}
		}

		#endregion

	}

}
