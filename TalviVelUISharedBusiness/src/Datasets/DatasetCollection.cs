/*
 * Holds the Dataset objects built from an agent's SOAP datasets and keeps them in input order, so
 * the int indexer matches the order they arrived in. Lookups and replacements by DatasetReference
 * do a linear scan that compares dataset ids. Add, Remove and the reference setter raise
 * OnDatasetsChanged with the whole collection. ToSoapObject turns each entry back into its SOAP
 * form for sending. The agent passed in is shared by every dataset the constructor creates.
 */
using System;
using System.Collections.Generic;

using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

using SOAPDataset = TalviVel.Shared.AgentAPI.SOAP.Dataset;

namespace TalviVel.UI.Shared.Business.Datasets
{
	public class DatasetCollection : BusinessObject,ICollection<Dataset>
	{

		#region Fields

		IDesktopAgentInternal agent;
		List<Dataset> datasets;

		#endregion

		#region Delegates and Events

		public delegate void DatasetsChangedHandler(DatasetCollection datasets);
		event DatasetsChangedHandler onDatasetsChanged;

		/// <summary>
		/// Custom accessors so that subscribing also delivers the current collection at once.
		/// </summary>
		public event DatasetsChangedHandler OnDatasetsChanged
		{
			add
			{
				onDatasetsChanged += value;
				// The new handler is called right away with this collection, so a listener can
				// fill itself from the current contents without waiting for the next change.
				value(this);
			}
			remove
			{
				onDatasetsChanged -= value;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Instantiates a new <see cref="DatasetCollection"/>.
		/// </summary>
		/// <param name="soapDatasets">A collection of <see cref="TalviVel.Shared.AgentAPI.SOAP.Dataset"/>s.</param>
		/// <param name="signature">The signature from the data source.</param>
		/// <param name="agent">The agent to be associated with the dataset collection.</param>
		internal DatasetCollection( ICollection<SOAPDataset> soapDatasets, string signature, IDesktopAgentInternal agent )
		{
			if( soapDatasets == null )
			{
				throw new ArgumentNullException( "soapDatasets" );
			}
			if( signature == null )
			{
				throw new ArgumentNullException( "signature" );
			}
			if( agent == null )
			{
				throw new ArgumentNullException( "agent" );
			}

			this.agent = agent;
			this.datasets = new List<Dataset>();

			// Every SOAP dataset is wrapped with the same signature and agent; an empty input
			// gives an empty collection.
			foreach( SOAPDataset soapDataset in soapDatasets )
			{
				Dataset dataset = new Dataset( soapDataset, signature, agent );
				this.datasets.Add( dataset );
			}

		}

		#endregion

		#region Methods

		public Dataset this[int index]
		{
			get
			{
				return	this.datasets[index];
			}
		}

		/// <summary>
		/// Matches on DatasetReference.Equals, which compares ids only, so two distinct Dataset
		/// objects with the same id count as the same entry; returns null when nothing matches.
		/// </summary>
		public Dataset this[DatasetReference index]
		{
			get
			{
				foreach( Dataset dataset in datasets )
				{
					if( dataset.DatasetReference.Equals( index ) )
					{
						return dataset;
					}
				}

				return null;
			}
			set
			{
				bool replaced = false;
				// Only the first entry with the same reference is replaced, and the loop stops
				// there, so one event is raised for a replacement.
				for( int i = 0; i < datasets.Count; i++ )
				{
					if( datasets[i].DatasetReference.Equals( value.DatasetReference ) )
					{
						datasets[i] = value;
						NotifyDatasetsChanged();
						
						replaced = true;
						break;
					}
				}

				// With no match the value is appended through Add, which raises the changed event
				// itself; this path also raises PropertyChanged for "Dataset", which a replacement
				// does not.
				if( !replaced )
				{
					this.Add( value );
					NotifyDatasetsChanged();
					NotifyPropertyChanged( "Dataset" );
				}
			}
		}

		public SOAPDataset[] ToSoapObject()
		{

			List<SOAPDataset> soapDatasets = new List<SOAPDataset>();
			foreach( Dataset dataset in this.datasets )
			{
				SOAPDataset soapDataset = dataset.ToSoapObject();
				soapDatasets.Add( soapDataset );
			}
			return soapDatasets.ToArray();

		}

		#endregion

		#region ICollection<Dataset> Members

		public void Add( Dataset item )
		{
			if( item == null )
			{
				throw new ArgumentNullException( "item", "dataset cannot be null" );
			}

			this.datasets.Add( item );
			NotifyDatasetsChanged();
		}

		public void Clear()
		{
			this.datasets.Clear();
		}

		public bool Contains( Dataset item )
		{
			return datasets.Contains( item );
		}

		public void CopyTo( Dataset[] array, int arrayIndex )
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

		public bool Remove( Dataset item )
		{
			// Subscribers are notified only when an item was actually found and removed; a missing
			// item returns false silently.
			bool success = datasets.Remove( item );
			if( success )
			{
				NotifyDatasetsChanged();
			}
			return success;
		}

		#endregion

		#region IEnumerable<Dataset> Members

		public IEnumerator<Dataset> GetEnumerator()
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

		#region Private methods

		/// <summary>
		/// Copies nothing; handlers receive this live collection, not a snapshot of it.
		/// </summary>
		private void NotifyDatasetsChanged()
		{
			if( onDatasetsChanged != null )
			{
				onDatasetsChanged( this );
			}
		}

		#endregion

	}

}
