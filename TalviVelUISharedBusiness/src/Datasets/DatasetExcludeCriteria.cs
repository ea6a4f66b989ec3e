using System;
using System.Collections.Generic;

using TalviVel.UI.Shared.Business.Common;

using SOAPDataset = TalviVel.Shared.AgentAPI.SOAP.Dataset;
using SOAPConstants = TalviVel.Shared.Constants;
using SOAPDatasetSelections = TalviVel.Shared.AgentAPI.SOAP.DatasetSelections;
using SOAPObjectSelector = TalviVel.Shared.AgentAPI.SOAP.ObjectSelector;

namespace TalviVel.UI.Shared.Business.Datasets
{
	/// <summary>
	/// <para>
	/// This class represents a grouping of criteria pertaining to exclusions for a given
	/// <see cref="Dataset"/>.
	/// </para>
	/// <para>
	/// <b>Exception Notes:</b> For all methods that raise exceptions, if a given
	/// <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetExcludeCriteria"/> is declared invalid this indicates that the
	/// criteria itself is invalid, and all business logic should be rejected.
	/// </para>
	/// </summary>
	public class DatasetExcludeCriteria : BusinessObject, ISnapshotable
	{

		#region Fields

		private Dictionary<Folder, PatternCollection> excludeCriteria;
		private DatasetExcludeCriteria snapshot;
		private SOAPDatasetSelections soapObject;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Instantiates a new <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetExcludeCriteria"/>.
		/// </summary>
		/// <param name="datasetSelections">The data to initialize the object state from.</param>
		internal DatasetExcludeCriteria( SOAPDatasetSelections datasetSelections )
		{
			excludeCriteria = new Dictionary<Folder, PatternCollection>();

			// Null selections, or selections without standard selections, give an empty criteria
			// set. The SOAP object is still kept, even when it is null.
			if( datasetSelections != null && datasetSelections.standardSelections != null )
			{
				if( datasetSelections.SelectionMode != SOAPConstants.DatasetSelectionMode.Exclude )
				{
					throw new ArgumentException( "Invalid include selection mode: " + datasetSelections.SelectionMode.ToString(),
						"dataset.exclude.selectionMode" );
				}
				// Every selector needs a start folder and at least one pattern. The first bad one
				// throws, leaving the criteria partly built.
				foreach( SOAPObjectSelector standardSelection in datasetSelections.standardSelections )
				{
					if( standardSelection == null )
					{
						throw new ArgumentNullException( "standardSelections" );
					}
					if( standardSelection.startLocation == null )
					{
						throw new ArgumentException( "Cannot be null.", "standardSelection.startLocation" );
					}
					if( standardSelection.specs == null || standardSelection.specs.Length == 0 )
					{
						throw new ArgumentException( "Cannot be null or empty.", "standardSelection.specs" );
					}
					Folder folder = new Folder( standardSelection.startLocation );
					PatternCollection patterns = new PatternCollection( standardSelection.specs );
					this.Add( folder, patterns );
				}
			}

			this.soapObject = datasetSelections;
			this.snapshot = null;
		}

		/// <summary>
		/// Copy constructor used for snapshots. Each folder gets its own PatternCollection copy, so
		/// edits to the copy do not reach the source lists.
		/// </summary>
		internal DatasetExcludeCriteria( DatasetExcludeCriteria other )
		{
			this.excludeCriteria = new Dictionary<Folder, PatternCollection>();
			foreach( KeyValuePair<Folder, PatternCollection> kvp in other.excludeCriteria )
			{
				this.excludeCriteria.Add( kvp.Key, new PatternCollection( kvp.Value ) );
			}
			this.soapObject = TalviVel.Shared.Cloner.Clone<SOAPDatasetSelections>( other.soapObject );
			this.snapshot = null;
		}

		internal DatasetExcludeCriteria()
		{
			this.excludeCriteria = new Dictionary<Folder, PatternCollection>();
			this.soapObject = new SOAPDatasetSelections();
			this.soapObject.SelectionMode = SOAPConstants.DatasetSelectionMode.Exclude;
			this.snapshot = null;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Retrieves a <see cref="PatternCollection"/> at the given <see cref="Folder"/>.
		/// </summary>
		public PatternCollection this[Folder folder]
		{
			get
			{
				return excludeCriteria[folder];
			}
		}

		/// <summary>
		/// Returns the collection of <see cref="Folder"/>s that are contained in the current
		/// <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetExcludeCriteria"/>.
		/// </summary>
		public Dictionary<Folder, PatternCollection>.KeyCollection Folders
		{
			get
			{
				return excludeCriteria.Keys;
			}
		}

		/// <summary>
		/// Add an exclusion to the current <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetExcludeCriteria"/> for the given
		/// <see cref="Folder"/> of the given <see cref="PatternCollection"/> of <see cref="Pattern"/>s.
		/// </summary>
		/// <param name="folder"><see cref="Folder"/> to exclude files from.</param>
		/// <param name="patterns"><see cref="PatternCollection"/> of <see cref="Pattern"/>s to exclude.</param>
		public void Add( Folder folder, PatternCollection patterns )
		{
			if( folder == null )
			{
				throw new ArgumentNullException( "folder" );
			}
			if( patterns == null )
			{
				throw new ArgumentNullException( "patterns" );
			}

			if( excludeCriteria.ContainsKey( folder ) )
			{
				foreach( Pattern pattern in patterns )
				{
					if( !excludeCriteria[folder].Contains( pattern ) )
					{
						excludeCriteria[folder].Add( pattern );
					}
				}
			}
			else
			{
				excludeCriteria.Add( folder, patterns );
			}
		}

		/// <summary>
		/// Removes an exclusion at the given <see cref="Folder"/> from the current
		/// <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetExcludeCriteria"/>.
		/// </summary>
		/// <param name="folder"><see cref="Folder"/> to remove.</param>
		public void Remove( Folder folder )
		{
			if( folder == null )
			{
				throw new ArgumentNullException( "folder" );
			}

			if( excludeCriteria.ContainsKey( folder ) )
			{
				excludeCriteria.Remove( folder );
			}
		}

		/// <summary>
		/// Clears all exclusions from the current
		/// <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetExcludeCriteria"/>.
		/// </summary>
		public void Clear()
		{
			excludeCriteria.Clear();
		}

		/// <summary>
		/// <para>Determines if the current <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetExcludeCriteria"/> is valid or not.</para>
		/// <para>Must be called before any business logic is executed against the current
		/// <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetExcludeCriteria"/>.</para>
		/// </summary>
		public void Validate()
		{
			foreach( KeyValuePair<Folder, PatternCollection> kvp in excludeCriteria )
			{
				kvp.Value.Validate();
			}
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Retrieves the <see cref="TalviVel.Shared.AgentAPI.SOAP.DatasetSelections"/> that map to the
		/// current <see cref="DatasetExcludeCriteria"/>.
		/// </summary>
		/// <returns>A <see cref="TalviVel.Shared.AgentAPI.SOAP.DatasetSelections"/> that represents the current
		/// <see cref="TalviVel.UI.Shared.Business.Datasets.DatasetExcludeCriteria"/>.</returns>
		internal SOAPDatasetSelections ToSoapObject()
		{
			SOAPDatasetSelections clonedSoapObject = TalviVel.Shared.Cloner.Clone<SOAPDatasetSelections>( this.soapObject );
			if( clonedSoapObject == null )
			{
				clonedSoapObject = new SOAPDatasetSelections();
				clonedSoapObject.SelectionMode = SOAPConstants.DatasetSelectionMode.Exclude;
			}
			List<SOAPObjectSelector> standardSelections = new List<SOAPObjectSelector>();
			foreach( KeyValuePair<Folder, PatternCollection> kvp in excludeCriteria )
			{
				SOAPObjectSelector standardSelection = new SOAPObjectSelector();
				standardSelection.startLocation = kvp.Key.Value;
				standardSelection.specs = kvp.Value.ToSoapObject();
				standardSelection.recursive = true;
				standardSelections.Add( standardSelection );
			}
			clonedSoapObject.standardSelections = standardSelections.ToArray();
			return clonedSoapObject;
		}

		#endregion

		#region ISnapshotable Members

		public void TakeSnapshot()
		{
			this.snapshot = new DatasetExcludeCriteria( this );
		}

		public void ClearSnapshot()
		{
			this.snapshot = null;
		}

		/// <summary>
		/// Adopts the snapshot's dictionary and SOAP object directly, not copies. It does nothing
		/// when no snapshot was taken, and a snapshot can be reverted to only once.
		/// </summary>
		public void RevertToSnapshot()
		{
			if( this.snapshot != null )
			{
				this.soapObject = snapshot.soapObject;
				this.excludeCriteria = snapshot.excludeCriteria;
				this.snapshot = null;
			}
		}

		#endregion

	}

}
