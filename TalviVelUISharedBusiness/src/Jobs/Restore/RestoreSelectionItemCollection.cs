using System;
using System.Collections;
using System.Collections.Generic;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	/// <summary>
	/// The items of a restore, all from one data source.
	/// </summary>
	[Serializable]
	public class RestoreSelectionItemCollection : IEnumerable<RestoreSelectionItem>
	{
		private readonly List<RestoreSelectionItem> items = new List<RestoreSelectionItem>();

		public RestoreSelectionItemCollection(DataSourceType dataSourceType)
		{
			DataSourceType = dataSourceType;
		}

		public DataSourceType DataSourceType { get; private set; }

		public int Count
		{
			get { return items.Count; }
		}

		public void Add(RestoreSelectionItem item)
		{
			items.Add(item);
		}

		public void Remove(RestoreSelectionItem item)
		{
			items.Remove(item);
		}

		public void Clear()
		{
			items.Clear();
		}

		public bool Contains(RestoreSelectionItem item)
		{
			return items.Contains(item);
		}

		public IEnumerator<RestoreSelectionItem> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
