/*
 * Holds the top-level item view models built from the given root nodes. It relays child load
 * failures from any item to subscribers of LoadingChildrenFailed. Items created here get this
 * model as owner and pass it to their children, so all failures reach this model.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using TalviVel.UI.Shared.Business.Browsing;

namespace TalviVel.UI.Shared.Windows
{
  public class TreeViewModel : INotifyPropertyChanged
  {
    public delegate void NodeCheckedHandler(object sender, EventArgs e);
    private readonly Collection<TreeViewItemViewModel> nodes;

    public delegate void TreeViewItemEventHandler(object sender, TreeViewItemEventArgs args);
    public event TreeViewItemEventHandler LoadingChildrenFailed;

    public TreeViewModel(INode[] passedNodes)
    {
      if (passedNodes == null)
        throw new ArgumentNullException("passedNodes", "ERROR: Nodes array cannot be null.");

      this.nodes = new Collection<TreeViewItemViewModel>();

      foreach (INode searchDocumentNode in passedNodes)
      {
        var itemViewModel = new TreeViewItemViewModel(this, searchDocumentNode, null);
        nodes.Add(itemViewModel);
      }
    }

    /// <summary>
    /// Only top-level items are flagged; loaded children copy the flag from their parent, so call
    /// this before any expansion.
    /// </summary>
    public void EnableToolTipOnTreeViewItemNodes()
    {
      foreach (TreeViewItemViewModel item in nodes)
      {
        item.IsToolTipEnabled = true;
      }
    }

    /// <summary>
    /// Returns a new read-only copy on every call.
    /// </summary>
    public ReadOnlyCollection<TreeViewItemViewModel> Nodes
    {
      get
      {
        return new ReadOnlyCollection<TreeViewItemViewModel>(this.nodes.ToList());
      }
    }

    /// <summary>
    /// Does nothing when there are no subscribers. It runs on the caller's thread, which for load
    /// failures is the loader's background thread.
    /// </summary>
    public void FireOnLoadingChildrenFailed(TreeViewItemViewModel itemViewModel, Exception exception)
    {
      var handler = LoadingChildrenFailed;
      if (handler != null)
      {
        var args = new TreeViewItemEventArgs(itemViewModel, exception);
        handler(this, args);
      }
    }

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    private void NotifyPropertyChanged(String info)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(info));
    }
    #endregion
  }
}
