/*
 * Keeps the list of folders selected for inclusion and maps it to and from the SOAP DatasetFolder
 * array. Membership is decided by comparing each folder's Value, not by reference. Because of
 * this, Add rejects a second folder with the same Value, and Remove deletes the entry whose Value
 * matches. Validate requires at least one folder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Datasets
{
	public class IncludeFolderCollection : BusinessObject, ICollection<Folder>
	{
		private List<Folder> folderList;

		/// <summary>
		/// Loads every SOAP location as-is without calling Add, so duplicates in the input are not
		/// rejected here. A null array throws.
		/// </summary>
		internal IncludeFolderCollection(DatasetFolder[] soapFolders)
		{
			if (soapFolders == null)
			{
				throw new ArgumentNullException("soapFolders");
			}

			folderList = new List<Folder>();
			foreach (DatasetFolder soapFolder in soapFolders)
			{
				folderList.Add(new Folder(soapFolder.location));
			}
		}

		internal IncludeFolderCollection(IncludeFolderCollection other)
		{
			if (other == null)
			{
				throw new ArgumentNullException("other");
			}

			// The new list holds the same Folder instances, but adding or removing on either
			// collection does not affect the other.
			folderList = new List<Folder>(other.folderList);
		}

		public IncludeFolderCollection()
		{
			folderList = new List<Folder>();
		}

		public DatasetFolder[] ToSoapObject()
		{
			List<DatasetFolder> soapFolderList = new List<DatasetFolder>();
			foreach (Folder f in folderList)
			{
				// Only each folder's Value is carried to the SOAP side.
				soapFolderList.Add(new DatasetFolder(f.Value));

			}
			return soapFolderList.ToArray();
		}

		public void Validate()
		{
			// Make sure that there is at least one folder in the list.
			if (folderList.Count == 0)
			{
				throw new IncludeFolderCollectionBusinessException(IncludeFolderCollectionBusinessException.ReasonType.NoFoldersSelected);
			}
		}

		#region ICollection<Folder> Members

		public void Add(Folder item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			// Duplicate means an existing folder with an equal Value, as checked by Contains. For
			// example, adding a second Folder with the same Value throws FolderAddedTwice.
			if (Contains(item))
			{
				throw new IncludeFolderCollectionBusinessException(IncludeFolderCollectionBusinessException.ReasonType.FolderAddedTwice);
			}

			folderList.Add(item);
		}

		public void Clear()
		{
			folderList.Clear();
		}

		public bool Contains(Folder item)
		{
			if (item == null)
			{
				return false;
			}

			foreach (Folder folder in folderList)
			{
				if (folder.Value == item.Value)
				{
					return true;
				}
			}

			return false;
		}

		public void CopyTo(Folder[] array, int arrayIndex)
		{
			folderList.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get { return folderList.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool Remove(Folder item)
		{
			if (item != null)
			{
				foreach (Folder folder in folderList)
				{
					if (folder.Value == item.Value)
					{
						// Returns straight after removing, so the list is never enumerated after
						// it changes. Only the first matching entry is removed.
						return folderList.Remove(folder);
					}
				}
			}

			return false;
		}
		#endregion

		#region IEnumerable<Folder> Members

		public IEnumerator<Folder> GetEnumerator()
		{
			return folderList.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		IEnumerator IEnumerable.GetEnumerator()
		{
			return folderList.GetEnumerator();
		}

		#endregion
	}
}
