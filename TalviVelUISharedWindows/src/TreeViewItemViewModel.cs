/*
 * Wraps one node in the tree. An expandable node starts with one WaitNode placeholder child. The
 * first expansion with that placeholder present starts a background thread, which opens the node,
 * appends view models for its children and removes the placeholder. The check state has three
 * values: SetIsChecked pushes a value down and asks the parent to recompute, and VerifyCheckState
 * gives the parent the common child value, or null when they differ. A network failure during
 * loading is logged, the placeholder is restored and the failure is reported through the owning
 * TreeViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Windows.Helpers;

namespace TalviVel.UI.Shared.Windows
{
  public class TreeViewItemViewModel : INotifyPropertyChanged, ITreeViewItemViewModel
  {
    private delegate void LoadChildrenDelegate();

    private readonly List<ITreeViewItemViewModel> children;
    private readonly ITreeViewItemViewModel parent;
    private BrowseImageSource browseImageSource;
    private readonly INode node;
    private object nodeLock;
    private string displayName;
    private string toolTipText;
    private ImageSource iconImage;
    private Boolean isExpanded;
    private Boolean isSelected;
    private Boolean? isChecked;
    private System.Threading.Thread loadChildrenThread;

    public MarshalByRefObject AnimatedImage { get; set; }

    private TreeViewItemViewModel() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="TreeViewItemViewModel"/> class.
    /// </summary>
    public TreeViewItemViewModel(TreeViewModel treeViewModel, INode node, ITreeViewItemViewModel parentItem)
    {
      if (node == null) throw new ArgumentNullException("node");

      this.node = node;
      this.parent = parentItem;
      // New items copy the parent's tick, so children loaded under a checked parent appear
      // checked.
      this.isChecked = parentItem == null ? false : parentItem.IsChecked;

      isExpanded = false;
      isSelected = false;
      children = new List<ITreeViewItemViewModel>();
      browseImageSource = new BrowseImageSource();

      // Nodes of type Wait skip the state-keyed lookup, which leaves IconImage null for them.
      if(node.IconType != IconType.Wait)
       iconImage = browseImageSource.GetImageForNode(node);

      // The indexer throws KeyNotFoundException when no resource matches this IconType, so every
      // IconType in use needs one.
      AnimatedImage = browseImageSource[node.IconType.ToString()];
      
      this.displayName = node.DisplayName;
      this.toolTipText = node.TipText;

      nodeLock = new object();
      
      this.treeViewModel = treeViewModel;

      // The placeholder shows the expander before any children are known and marks the node as not
      // yet loaded.
      if (node is IExpandableNode)
      {
        children.Add(new TreeViewItemViewModel(treeViewModel, new WaitNode(), this));
      }
    }

    public TreeViewModel treeViewModel { get; set; } 

    public INode Node
    {
      get
      {
        return node;
      }
    }

    public ReadOnlyCollection<ITreeViewItemViewModel> Children
    {
      get
      {
        lock (this.children)
        {
          return new ReadOnlyCollection<ITreeViewItemViewModel>(new List<ITreeViewItemViewModel>(this.children));
        }
      }
    }

    public bool IsToolTipEnabled { get; set; }

    public string ToolTipText { get { return this.toolTipText; } }
    public string NodeName { get { return this.displayName; } }

    /// <summary>
    /// Any first child of type Wait counts as the placeholder.
    /// </summary>
    public Boolean HasDummyChild
    {
      get 
      {

        return this.Children.Count > 0 && ((TreeViewItemViewModel)this.Children[0]).ItemType == IconType.Wait; 
      }
    }

    public Boolean IsExpanded
    {
      get { return isExpanded; }
      set
      {
        if (value != this.isExpanded)
        {
          this.isExpanded = value;
          this.OnPropertyChanged("IsExpanded");

          // Collapsing closes container nodes and swaps in the closed-state icon.
          if (!this.isExpanded)
          {
            if (node is IExpandableNode && node is IContainerNode)
            {
              ((IExpandableNode)node).Close();
              this.iconImage = browseImageSource.GetImageForNode(node);
              OnPropertyChanged("IconImage");
            }
          }
          else if (HasDummyChild)
          {
            LoadChildrenAsync(node);
          }
          else
          {
            if(node is IExpandableNode && node is IContainerNode)
            {
              ((IExpandableNode)node).Open();
              this.iconImage = browseImageSource.GetImageForNode(node);
              OnPropertyChanged("IconImage");
            }
          }
        }

        // Expand all the way up to the root.
        if (this.isExpanded && this.parent != null)
          this.parent.IsExpanded = true;
      }
    }

    public Boolean IsSelected
    {
      get { return isSelected; }
      set
      {
        if (value != this.isSelected)
        {
          this.isSelected = value;
          this.OnPropertyChanged("IsSelected");
        }
      }
    }

    private void LoadChildrenAsync(INode oNode)
    {
      // A load still running for this item is aborted before a new thread starts.
      if (loadChildrenThread != null && loadChildrenThread.IsAlive)
      {
        loadChildrenThread.Abort();
      }

      loadChildrenThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(LoadChildren));
      // A background thread does not keep the process alive when the application exits.
      loadChildrenThread.IsBackground = true;
      loadChildrenThread.Start(oNode);
    }

    private void LoadChildren(Object oNode)
    {
      try
      {
        // Loads of this item's children are serialized on nodeLock.
        lock(nodeLock)
        {
          if (oNode is IExpandableNode && oNode is IContainerNode)
          {
            ((IExpandableNode)oNode).Open();
          }

          LoadNodesAndNotifyPropertyChanged("Children");
        }
      }
      catch (System.Net.WebException webException)
      {
        // On a web failure the placeholder is put back when no children remain. Collapsing then
        // closes container nodes, and the failure is raised to the tree model.
        if (this.Node != null)
        {
          LogManager.Logger.Error(webException);

          lock (this.children)
          {
            if (this.Children.Count == 0)
            {
              this.children.Add(new TreeViewItemViewModel(this.treeViewModel, new WaitNode(), this));
            }
          }

          this.IsExpanded = false;

          this.treeViewModel.FireOnLoadingChildrenFailed(this, webException);
        }
      }
      catch (System.Threading.ThreadAbortException)
      {
        // A newer load for this item aborted this one; that is not a failure to relay.
      }
      catch (Exception ex)
      {
        // Other exceptions go to the helper that relays background exceptions to the UI thread.
        BackgroundThreadExceptionHelper.RelayExceptionToUIThread(ex);
      }
    }

    private void LoadNodesAndNotifyPropertyChanged(string property)
    {
      // Children are appended after the placeholder, then the placeholder at index 0 is removed.
      // One Children notification refreshes the bound list, since Children returns a new wrapper
      // each time.
      List<ITreeViewItemViewModel> loadedChildren = new List<ITreeViewItemViewModel>();
      foreach (INode childNode in ((IContainerNode)node).Children)
      {
        loadedChildren.Add(new TreeViewItemViewModel(this.treeViewModel, childNode, this) { IsToolTipEnabled = IsToolTipEnabled });
      }

      lock (this.children)
      {
        this.children.AddRange(loadedChildren);

        if (this.HasDummyChild)
        {
          this.children.RemoveAt(0);
        }
      }

      this.OnPropertyChanged(property);
    }

    public ITreeViewItemViewModel Parent
    {
      get
      {
        return this.parent;
      }
    }

    /// <summary>
    /// Recursive walk: checked children add themselves, mixed children add their checked
    /// descendants and unchecked ones add nothing. Example: children checked, null (with one
    /// checked grandchild) and false give two entries.
    /// </summary>
    public List<ITreeViewItemViewModel> SelectedChildren
    {
      get
      {
        List<ITreeViewItemViewModel> selectedChildren = new List<ITreeViewItemViewModel>();

        foreach (ITreeViewItemViewModel child in this.Children)
        {
          if (!child.IsChecked.HasValue)
          {
            selectedChildren.AddRange(((TreeViewItemViewModel)child).SelectedChildren);
          }
          else if (child.IsChecked.Value)
          {
            selectedChildren.Add(child);
          }
        }

        return selectedChildren;
      }
    }

    public ImageSource IconImage
    {
      get
      {
        return this.iconImage;
      }     
    }

    public IconType ItemType
    {
      get
      {
        return this.node.IconType;
      }
    }

    public delegate void ItemCheckedHandler(object sender, EventArgs e);
    public event ItemCheckedHandler ItemChecked;

    public Boolean? IsChecked
    {
      get
      {
        return this.isChecked;
      }

      // Setting the property always updates children and parent, then raises ItemChecked.
      set
      {
        this.SetIsChecked(value, true, true);

        if (ItemChecked != null)
        {
          ItemChecked(this, new EventArgs());
        }
      }
    }

    public Boolean IsCheckable
    {
      get
      {
        return this.Node is ISelectableNode;
      }
    }
    
    public void SetIsChecked(Boolean? value, Boolean updateChildren, Boolean updateParent)
    {
      isChecked = value;

      // Children are skipped while only the placeholder exists; real children later take the
      // parent's value in the constructor.
      if (updateChildren && !HasDummyChild)
        foreach (ITreeViewItemViewModel child in this.Children)
        {
          // Children are told not to update the parent, so the parent recomputes once here instead
          // of once per child.
          child.SetIsChecked(isChecked, true, false);
        }

      this.OnPropertyChanged("IsChecked");

      if (updateParent && this.parent != null)
        this.parent.VerifyCheckState();

      this.OnPropertyChanged("IsChecked");
    }

    /// <summary>
    /// Example: children true and true give true; true and false give null; no children give null.
    /// The result then moves upward, because updateParent is true.
    /// </summary>
    public void VerifyCheckState()
    {
      Boolean? state = null;

      for (int i = 0; i < this.Children.Count; i++)
      {
        Boolean? current = this.Children[i].IsChecked;

        if (i == 0)
        {
          state = current;
        }
        else if (state != current)
        {
          state = null;
          break;
        }
      }

      this.SetIsChecked(state, false, true);
    }

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(String propertyName)
    {
      var handler = this.PropertyChanged;
      if (handler != null)
        handler(this,
          new PropertyChangedEventArgs(propertyName));
    }
    #endregion // INotifyPropertyChanged Members
  }
}
