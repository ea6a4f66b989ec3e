using System;
using System.Linq;
using System.Text;

using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Resources;

using SOAPDatasetSummary = TalviVel.Shared.AgentAPI.SOAP.DatasetSummary;

namespace TalviVel.UI.Shared.Business.Datasets
{
	/// <summary>
	/// <para>Represents the summarized state of a given <see cref="Dataset"/>.</para>
	/// <para><b>Exception Notes:</b> If a given <see cref="Dataset"/> is invalid then all
	/// methods that raise exceptions will also not work. Be sure to check once if a
	/// <see cref="Dataset"/> is invalid.</para>
	/// </summary>
	public class DatasetSummary : BusinessObject, ISnapshotable
	{

		#region Fields

		protected SOAPDatasetSummary soapObject;

		public const int NAME_MAX_LENGTH = 80;
		public const int DESCRIPTION_MAX_LENGTH = 500;

		protected DatasetReference datasetReference;
		protected string name;
		protected bool localizeName;
		protected string description;
		protected bool visible;
		protected bool readOnly;
		protected bool userDefined;
		protected bool deleted;

		private DatasetSummary snapshot;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Instantiates a new <see cref="DatasetSummary"/>.
		/// </summary>
		/// <param name="datasetSummary">The data from a web service <see cref="SOAPDatasetSummary"/>.</param>
		internal DatasetSummary( SOAPDatasetSummary datasetSummary )
		{
			if( datasetSummary == null )
			{
				throw new ArgumentNullException( "datasetSummary" );
			}
			// Both id and name must be non-empty, because equality depends on the id and Name
			// display depends on the name.
			if( datasetSummary.id == null )
			{
				throw new ArgumentNullException( "dataset", "id cannot be null" );
			}
			if( datasetSummary.id == String.Empty )
			{
				throw new ArgumentException( "id cannot be empty" );
			}
			if( datasetSummary.name == null )
			{
				throw new ArgumentNullException( "dataset", "name cannot be null" );
			}
			if( datasetSummary.name == String.Empty )
			{
				throw new ArgumentException( "name cannot be empty" );
			}

			soapObject = datasetSummary;
			datasetReference = new DatasetReference( datasetSummary.id );
			name = datasetSummary.name;
			description = datasetSummary.description;
			localizeName = datasetSummary.localizeName;
			visible = datasetSummary.visible;
			readOnly = datasetSummary.@readonly;
			userDefined = datasetSummary.userDefined;
			deleted = datasetSummary.deleted;
			snapshot = null;
		}

		/// <summary>
		/// A new user-defined summary has no reference and no name. ToSoapObject then leaves the id
		/// unset.
		/// </summary>
		internal DatasetSummary()
		{
			soapObject = new SOAPDatasetSummary();
			soapObject.lastUpdated = DataAccess.AgentDateTime.Now.ToString();
			visible = true;
			readOnly = false;
			userDefined = true;
			deleted = false;
			snapshot = null;

		}

		/// <summary>
		/// Shares the DatasetReference instance, which is harmless because nothing in this class
		/// changes a reference.
		/// </summary>
		internal DatasetSummary( DatasetSummary other )
		{
			this.soapObject = TalviVel.Shared.Cloner.Clone<SOAPDatasetSummary>( other.soapObject );
			this.datasetReference = other.datasetReference;
			this.name = other.name;
			this.description = other.description;
			this.localizeName = other.localizeName;
			this.visible = other.visible;
			this.readOnly = other.readOnly;
			this.userDefined = other.userDefined;
			this.snapshot = null;
			this.deleted = other.deleted;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Retrieves the <see cref="Datasets.DatasetReference"/> of the given <see cref="DatasetSummary"/>.
		/// </summary>
		/// <value>The <see cref="DatasetReference"/> of the given <see cref="DatasetSummary"/>.</value>
		public DatasetReference DatasetReference
		{
			get
			{
				return datasetReference;
			}
		}

		/// <summary>
		/// Retrieves or sets the name of the given <see cref="DatasetSummary"/>.
		/// </summary>
		/// <value>The name of the given <see cref="DatasetSummary"/>.</value>
		/// <exception cref="BusinessException{DatasetSummaryBusinessException.ReasonType}">
		/// If you attempt to set either a blank/empty/null name or one greater than 80 characters,
		/// a <see cref="BusinessException{DatasetSummaryBusinessException.ReasonType}"/> will be raised,
		/// indicating <c>NAMEEMPTY</c> or <c>NAMEMAXLENGTHEXCEEDED</c> respectively.
		/// </exception>
		public string Name
		{
			get
			{
				// When localizeName is set, the stored name acts as a resource key, and the getter
				// returns the translated text.
				return localizeName ? DatasetIdentifiers.ResourceManager.GetString( name ) : name;
			}
			// Assigning an equal value raises no property change.
			set
			{
				if( String.IsNullOrEmpty( value ) ) throw new DatasetSummaryBusinessException( DatasetSummaryBusinessException.ReasonType.NameEmpty );
				if( value.Length > NAME_MAX_LENGTH ) throw new DatasetSummaryBusinessException( DatasetSummaryBusinessException.ReasonType.NameMaxLengthExceeded );
				if( name != value )
				{
					name = value;
					localizeName = false;
					NotifyPropertyChanged( "Name" );
				}
			}
		}

		/// <summary>
		/// Retrieves or sets the description of the given <see cref="DatasetSummary"/>.
		/// </summary>
		/// <value>The description of the given <see cref="DatasetSummary"/>.</value>
		/// <exception cref="BusinessException{DatasetSummaryBusinessException.ReasonType}">
		/// If you attempt to set a description that is greater than 500 characters, a
		/// <see cref="BusinessException{DatasetSummaryBusinessException.ReasonType}"/> will be
		/// raised, indicating <c>DESCRIPTIONMAXLENGTHEXCEEDED</c>.</exception>
		public string Description
		{
			get
			{
				return description;
			}
			set
			{
				// A null value throws a NullReferenceException here instead of a business
				// exception.
				if( value.Length > DESCRIPTION_MAX_LENGTH ) throw new DatasetSummaryBusinessException( DatasetSummaryBusinessException.ReasonType.DescriptionMaxLengthExceeded );
				if( description != value )
				{
					description = value;
					NotifyPropertyChanged( "Description" );
				}
			}
		}

		/// <summary>
		/// Determines if the given <see cref="DatasetSummary"/> is visible.
		/// </summary>
		/// <value><c>true</c> if the given <see cref="DatasetSummary"/> is visible,
		/// <c>false</c> otherwise.</value>
		public bool Visible
		{
			get
			{
				return visible;
			}
		}

		/// <summary>
		/// Determines if the given <see cref="DatasetSummary"/> is read-only.
		/// </summary>
		/// <value><c>true</c> if the given <see cref="DatasetSummary"/> is read-only,
		/// <c>false</c> otherwise.</value>
		public bool ReadOnly
		{
			get
			{
				return readOnly;
			}
		}

		public bool UserDefined
		{
			get
			{
				return userDefined;
			}
		}

		public bool Deleted
		{
			get
			{
				return deleted;
			}
		}

		#endregion

		#region Object: Equals, GetHashCode, ToString

		/// <summary>
		/// Summaries are equal when their references are equal. A summary with no reference is
		/// equal only to itself.
		/// </summary>
		public override bool Equals( object obj )
		{
			DatasetSummary other = obj as DatasetSummary;

			if( other == null ) return false;
			if( this.datasetReference == null ) return ReferenceEquals( this, other );

			return this.datasetReference.Equals( other.datasetReference );
		}

		public override int GetHashCode()
		{
			return this.datasetReference != null ? this.datasetReference.GetHashCode() : base.GetHashCode();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( "DatasetSummary(" );
			sb.Append( "DatasetReference=[" + ( this.datasetReference != null ? this.datasetReference.ToString() : "null" ) + "]" );
			sb.Append( ", Name=[" + this.name + "]" );
			sb.Append( ", LocalizeName=[" + this.localizeName.ToString() + "]" );
			sb.Append( ", Description=[" + this.description + "]" );
			sb.Append( ", Visible=[" + this.visible.ToString() + "]" );
			sb.Append( ", ReadOnly=[" + this.readOnly.ToString() + "]" );
			sb.Append( ", UserDefined=[" + this.userDefined.ToString() + "]" );
			sb.Append( ", Deleted=[" + this.deleted.ToString() + "]" );
			sb.Append( ")" );
			return sb.ToString();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Retrieves the <see cref="TalviVel.Shared.AgentAPI.SOAP.DatasetSummary"/> of the given
		/// <see cref="DatasetSummary"/>.
		/// </summary>
		/// <returns>The <see cref="TalviVel.Shared.AgentAPI.SOAP.DatasetSummary"/> of the given
		/// <see cref="DatasetSummary"/>.</returns>
		public SOAPDatasetSummary ToSoapObject()
		{
			SOAPDatasetSummary clonedSoapObject = TalviVel.Shared.Cloner.Clone<SOAPDatasetSummary>( this.soapObject );
			if( this.datasetReference != null )
			{
				clonedSoapObject.id = this.datasetReference.Id;
			}
			clonedSoapObject.name = this.name;
			clonedSoapObject.description = this.description;
			clonedSoapObject.localizeName = this.localizeName;
			clonedSoapObject.visible = this.visible;
			clonedSoapObject.userDefined = this.userDefined;
			clonedSoapObject.deleted = this.deleted;
			return clonedSoapObject;
		}

		#endregion

		#region ISnapshotable Members

		public virtual void TakeSnapshot()
		{
			this.snapshot = new DatasetSummary( this );
		}

		public virtual void ClearSnapshot()
		{
			this.snapshot = null;
		}

		public virtual void RevertToSnapshot()
		{
			if( this.snapshot != null )
			{
				this.soapObject = TalviVel.Shared.Cloner.Clone<SOAPDatasetSummary>( snapshot.soapObject );
				this.datasetReference = snapshot.datasetReference;
				this.name = snapshot.name;
				this.description = snapshot.description;
				this.localizeName = snapshot.localizeName;
				this.visible = snapshot.visible;
				this.readOnly = snapshot.readOnly;
				this.userDefined = snapshot.userDefined;
				this.deleted = snapshot.deleted;
				this.snapshot = null;
			}
		}

		#endregion

	}

}
