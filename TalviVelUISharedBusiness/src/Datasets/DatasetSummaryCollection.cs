using System;
using System.Collections.Generic;
using System.Linq;

using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

using SOAPDatasetSummary = TalviVel.Shared.AgentAPI.SOAP.DatasetSummary;

namespace TalviVel.UI.Shared.Business.Datasets
{
	/// <summary>
	/// <para>Represents a collection of <see cref="DatasetSummary"/>s.</para>
	/// <para><b>Exception Notes:</b> If a given <see cref="DatasetSummaryCollection"/> is invalid then all
	/// methods that raise exceptions will also not work. Be sure to check once if a
	/// DatasetSummaryCollection is invalid.</para>
	/// </summary>
	public class DatasetSummaryCollection : BusinessObject, ICollection<DatasetSummary>
	{

		#region Fields

		private List<DatasetSummary> datasets;

		#endregion Fields

		#region Delegates and Events

		public delegate void DatasetSummariesChangedHandler( DatasetSummaryCollection datasetSummaries );

		#endregion

		#region Constructors

		/// <summary>
		/// Instantiates a new <see cref="DatasetSummaryCollection"/>.
		/// </summary>
		internal DatasetSummaryCollection()
		{
			datasets = new List<DatasetSummary>();
		}

		/// <summary>
		/// Instantiates a new <see cref="DatasetSummaryCollection"/>.
		/// </summary>
		/// <param name="soapDatasetSummaries"><see cref="SOAPDatasetSummary"/>s to bootstrap this
		/// collection with.</param>
		internal DatasetSummaryCollection( IEnumerable<SOAPDatasetSummary> soapDatasetSummaries )
			: this()
		{
			if( soapDatasetSummaries == null )
			{
				throw new ArgumentNullException( "soapDatasetSummaries" );
			}

			foreach( SOAPDatasetSummary datasetSummary in soapDatasetSummaries )
			{
				DatasetSummary newDatasetSummary = new DatasetSummary( datasetSummary );
				datasets.Add( newDatasetSummary );
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Retrieves a <see cref="DatasetSummary"/> based on index.
		/// </summary>
		/// <returns><see cref="DatasetSummary"/> at the given <paramref name="index"/>.</returns>
		public DatasetSummary this[int index]
		{
			get
			{
				return datasets[index];
			}
		}

		/// <summary>
		/// Retrieves a <see cref="DatasetSummary"/> based on <see cref="DatasetReference"/>.
		/// </summary>
		/// <returns><see cref="DatasetSummary"/> with the given <paramref name="index"/> or
		/// <c>null</c> if a <see cref="DatasetSummary"/> with the given <paramref name="index"/>
		/// doesn't exist within the current <see cref="DatasetSummaryCollection"/>.</returns>
		public DatasetSummary this[DatasetReference index]
		{
			// Returns the first match by reference, or null when none matches. Duplicates are not
			// prevented, since Add does not check for them.
			get
			{
				foreach( DatasetSummary datasetSummary in datasets )
				{
					if( datasetSummary.DatasetReference.Equals( index ) )
					{
						return datasetSummary;
					}
				}

				return null;
			}
		}

		#endregion

		#region ICollection<DatasetSummary> Members

		public void Add( DatasetSummary item )
		{
			if(item == null)
			{
				throw new ArgumentNullException("item", "dataset cannot be null");
			}

			this.datasets.Add( item );
		}

		public void Clear()
		{
			this.datasets.Clear();
		}

		public bool Contains( DatasetSummary item )
		{
			return datasets.Contains( item );
		}

		public void CopyTo( DatasetSummary[] array, int arrayIndex )
		{
			datasets.CopyTo( array, arrayIndex );
		}

		public int Count
		{
			get 
			{
				return datasets.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public bool Remove( DatasetSummary item )
		{
			return datasets.Remove( item );
		}

		#endregion

		#region IEnumerable<DatasetSummary> Members

		public IEnumerator<DatasetSummary> GetEnumerator()
		{
			return datasets.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return datasets.GetEnumerator();
		}

		#endregion

	}

}
