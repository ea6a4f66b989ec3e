/*
 * Wraps a dataset id string so that datasets can be compared and looked up by id alone. Equality,
 * hash code and ToString all come from that id. The == operator handles nulls first and then
 * defers to Equals.
 */
using System;

namespace TalviVel.UI.Shared.Business.Datasets
{
	/// <summary>
	/// Represents a lightweight handle to a given <see cref="Dataset"/> instance.
	/// </summary>
	public class DatasetReference : BusinessObject
	{

		#region Fields

		private string datasetId;

		#endregion

		#region Constructors

		internal DatasetReference( string datasetId )
		{
			this.datasetId = datasetId;
		}

		#endregion

		#region Properties

		internal string Id
		{
			get
			{
				return datasetId;
			}
		}

		#endregion

		#region Object: Equals, GetHashCode, ToString

		public override bool Equals( object obj )
		{
			DatasetReference other = obj as DatasetReference;
			if( other == null ) return false;

			return this.datasetId == other.datasetId;
		}

		public static bool operator ==( DatasetReference one, DatasetReference two )
		{
			// Same instance or both null gives true; exactly one null gives false; otherwise the
			// ids are compared.
			if( (object)one == (object)two ) return true;
			if( (object)one == null ) return false;
			if( (object)two == null ) return false;

			return one.Equals( two );
		}

		public static bool operator !=( DatasetReference one, DatasetReference two )
		{
			return !( one == two );
		}

		public override int GetHashCode()
		{
			return this.datasetId.GetHashCode();
		}

		public override string ToString()
		{
			return this.datasetId;
		}

		#endregion

	}

}
