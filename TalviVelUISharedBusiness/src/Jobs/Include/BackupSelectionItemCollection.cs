/*
 * Holds a job's include or exclude selection as a list of items plus an include-all flag, built
 * from the job source's SOAP selectors and written back to them. The flag and the list are kept
 * apart: turning the flag on clears the list, and adding an item turns the flag off. TakeSnapshot
 * and RevertToSnapshot let an edit be rolled back to an earlier copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
  [Serializable]
  public class BackupSelectionItemCollection : BusinessObject, IEnumerable<BackupSelectionItem>, ISnapshotable
  {
    private BackupSelectionItemCollection snapshot;
    private List<BackupSelectionItem> includeItemList;
    private bool includeAll;

    /// <summary>
    /// A null source or a null selector array leaves an empty list with include-all off. For
    /// dataset jobs, a lone selector whose first spec is named "*" sets include-all, while two
    /// selectors with "*" as the second throw InvalidOperationException. Other jobs pass each
    /// selector to BackupSelectionItemFactory.
    /// </summary>
    internal BackupSelectionItemCollection(JobSource source, IJob job, bool isInclude = true)
    {
      includeItemList = new List<BackupSelectionItem>();

      ObjectSelector[] osArray = null;
      if (source != null)
      {
        osArray = isInclude ? source.include : source.exclude;
      }

      if(osArray == null)
      {
        includeAll = false;
        return;
      }

      if (job is IDatasetJob)
      {
        includeAll = false;
        if(osArray.Length == 1 && osArray[0].specs.Length >= 1 && osArray[0].specs[0].name == "*")
        {
          includeAll = true;
        }
        else
        {
          foreach (var os in osArray)
          {
            if (os.specs.Length >= 1 && os.specs[0].name == "*")
            {
              throw new InvalidOperationException("Found special * selector mixed with other selectors");
            }
            includeItemList.Add(new DatasetBackupSelectionItem(os));
          }
        }
      }
      else
      {
        foreach (var os in osArray)
        {
          includeItemList.Add(BackupSelectionItemFactory.CreateBackupSelectionItem(os, source));
        }
      }
    }

    //copy constructor
    internal BackupSelectionItemCollection(BackupSelectionItemCollection other)
    {
      // Copies the item references into a new list, so later adds or removes on either collection
      // don't reach the other; the snapshot is not copied.
      includeItemList = new List<BackupSelectionItem>(other.includeItemList);
      includeAll = other.includeAll;
    }

    internal BackupSelectionItemCollection()
    {
      includeItemList = new List<BackupSelectionItem>();
    }

    /// <summary>
    /// Only empties the list; the include-all flag keeps its value.
    /// </summary>
    public void Clear()
    {
      includeItemList.Clear();
    }

    /// <summary>
    /// Adding any item turns include-all off without raising a change notification. Contains uses
    /// Equals, so a NormalBackupSelectionItem whose fields match one already held is skipped.
    /// </summary>
    public void Add(BackupSelectionItem item)
    {
      includeAll = false;
      if (includeItemList.Contains(item)) { return; }
      includeItemList.Add(item);
    }

    public void Remove(BackupSelectionItem item)
    {
      includeItemList.Remove(item);
    }

    public BackupSelectionItem this[int index]
    {
      get { return includeItemList[index]; }
    }

    public int Count
    {
      get { return includeItemList.Count; }
    }

    public void Validate()
    {
      if(!includeAll && includeItemList.Count == 0)
      {
        throw new BackupSelectionItemCollectionBusinessException(BackupSelectionItemCollectionBusinessException.ReasonType.MissingSelector);
      }
    }

    public bool IncludeAll
    {
      get { return includeAll; }
      // Raises IncludeAll only on an actual change, and switching it on drops every held item.
      set
      {
        if (includeAll != value)
        {
          this.includeAll = value;

          if (includeAll)
          {
            this.includeItemList.Clear();
          }
          NotifyPropertyChanged("IncludeAll");
        }
      }
    }

    internal ObjectSelector[] ToSoapObject()
    {
            var list = new List<ObjectSelector>();
            // Include-all is sent as a single DatasetId selector named "*", the same shape the
            // constructor reads as include-all for dataset jobs.
            if(includeAll)
            {
                var os = new ObjectSelector();
                os.ReturnType = TalviVel.Shared.Constants.ObjectReturnType.ObjectID;
                os.specs = new[] { new ObjectSpec(TalviVel.Shared.Constants.ObjectType.DatasetId, "*") };
                list.Add(os);
      } else {
        foreach(var item in includeItemList) {
                var nbsItem = item as NormalBackupSelectionItem;
                // Items that are not NormalBackupSelectionItem are always sent. Normal items are
                // left out when their start location begins with the system state, bare metal
                // restore or LinuxRootId root, or when they are SQL volume image items.
                if (nbsItem == null || !nbsItem.StartLocation.StartsWith(SystemStateBrowseTree.RootId) && !nbsItem.StartLocation.StartsWith(BareMetalRestoreBrowseTree.RootId) && !nbsItem.StartLocation.StartsWith(BareMetalRestoreBrowseTree.LinuxRootId) && !(item is VolumeImageSqlVolumesBackupSelectionItem)) {
                    list.Add(item.ToSoapObject());
        }
      }
    }
            return list.ToArray(); ;
        }

    public void TakeSnapshot()
    {
      snapshot = new BackupSelectionItemCollection(this);
    }

    public void ClearSnapshot()
    {
      snapshot = null;
    }

    /// <summary>
    /// Adopts the snapshot's list and flag and then drops the snapshot, so a second revert does
    /// nothing until TakeSnapshot runs again.
    /// </summary>
    public void RevertToSnapshot()
    {
      if (snapshot != null)
      {
        includeItemList = snapshot.includeItemList;
        includeAll = snapshot.includeAll;
        snapshot = null;
      }
    }

    public IEnumerator<BackupSelectionItem> GetEnumerator()
    {
      return includeItemList.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return ((System.Collections.IEnumerable) includeItemList).GetEnumerator();
    }
  }
}
