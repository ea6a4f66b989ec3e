/*
 * Hosts the tree and sets a TreeViewModel built from the caller's root nodes as the DataContext
 * for the markup bindings. Check box changes, selection changes and background load failures from
 * the item view models become the control's own NodeCheck, NodeSelection and
 * NodeChildrenLoadFailed events. The check helpers and CheckedNodes walk only the top-level items.
 * They rely on the item view models to push ticks down to children and to report a mixed state as
 * null. Set IsToolTipEnabled before RootNodes, because it is read only when the model is built.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Windows.Helpers;

namespace TalviVel.UI.Shared.Windows
{
  public partial class TreeViewControl
  {
    private TreeViewModel viewModel;
    private INode selectedNode;

    public static readonly DependencyProperty SelectionModeProperty = 
      DependencyProperty.Register("SelectionMode", 
      typeof(TreeViewSelectionModes), 
      typeof(TreeViewControl),
      new FrameworkPropertyMetadata() { AffectsMeasure = true });

    public TreeViewSelectionModes SelectionMode
    {
      get { return (TreeViewSelectionModes)GetValue(SelectionModeProperty); }
      set { SetValue(SelectionModeProperty, value); }
    }

    public TreeViewControl()
    {
      InitializeComponent();
    
      IsToolTipEnabled = false;
    }

    public bool IsToolTipEnabled { get; set; }

    /// <summary>
    /// Setting null clears the DataContext. Each non-null value builds a fresh model and wires its
    /// failure event here.
    /// </summary>
    public IEnumerable<INode> RootNodes
    {
      set
      {
        if (value == null)
          viewModel = null;
        else
        {
          viewModel = new TreeViewModel(value.ToArray());
          if (IsToolTipEnabled)
            viewModel.EnableToolTipOnTreeViewItemNodes();

          viewModel.LoadingChildrenFailed += 
            new TreeViewModel.TreeViewItemEventHandler(viewModel_LoadingChildrenFailed);
        }

        DataContext = viewModel;
      }
    }

    void viewModel_LoadingChildrenFailed(object sender, TreeViewItemEventArgs e)
    {
      FireNodeChildredLoadFailed(e.Item.Node, e.Exception);
    }

    /// <summary>
    /// A checked top-level item adds its own node. A mixed (null) item adds the fully checked
    /// descendants from SelectedChildren. An unchecked item adds nothing. Example: root A is
    /// checked, and root B has one of its two children checked; the result is [A, that child].
    /// </summary>
    public ReadOnlyCollection<INode> CheckedNodes
    {
      get
      {
        List<INode> nodes = new List<INode>();

        if (viewModel != null && viewModel.Nodes.Count > 0)
        {
          foreach (TreeViewItemViewModel item in viewModel.Nodes)
          {
            if (!item.IsChecked.HasValue)
            {
              foreach (ITreeViewItemViewModel selectedNode in item.SelectedChildren)
              {
                nodes.Add((selectedNode as TreeViewItemViewModel).Node);
              }
            }
            else if (item.IsChecked.Value)
            {
              nodes.Add(item.Node);
            }
          }
        }

        return new ReadOnlyCollection<INode>(nodes);
      }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public event NodeEventHandler NodeCheck;

    public event NodeEventHandler NodeSelection;

    public event NodeEventHandler NodeChildrenLoadFailed;

    /// <summary>
    /// Enabled is false when CheckedNodes is empty after the change and true otherwise. The list is
    /// rebuilt on every tick.
    /// </summary>
    public void NodeCheckHandling(object sender, EventArgs e)
    {
      if (NodeCheck != null)
      {
        int selectedNodeCount = this.CheckedNodes.Count;

        if (selectedNodeCount == 0)
        {
          NodeCheck(this, new NodeEventArgs(false));
        }
        else if (selectedNodeCount > 0)
        {
          NodeCheck(this, new NodeEventArgs(true));
        }
      }
    }

    public void NodeSelectionHandling(object sender, EventArgs e)
    {
      if (NodeSelection != null)
        NodeSelection(this, new NodeEventArgs(true));
    }

    protected void FireNodeChildredLoadFailed(INode node, Exception exception)
    {
      var handler = NodeChildrenLoadFailed;
      if (handler != null)
        handler(this, new NodeEventArgs(node, exception));
    }

    /// <summary>
    /// Only selectable top-level items are set; the IsChecked setter carries the value down to
    /// loaded children and back to the parent.
    /// </summary>
    public void UnCheckAll()
    {
      if (viewModel != null && viewModel.Nodes.Count > 0)
      {
        foreach (TreeViewItemViewModel item in viewModel.Nodes)
        {
          if (item.Node is ISelectableNode)
          {
            item.IsChecked = false;
          }
        }
      }
    }

    public void CheckAll()
    {
      if (viewModel != null && viewModel.Nodes.Count > 0)
      {
        foreach (TreeViewItemViewModel item in viewModel.Nodes)
        {
          if (item.Node is ISelectableNode)
          {
            item.IsChecked = true;
          }
        }
      }
    }

    /// <summary>
    /// Matches by Id against top-level items only, so a deeper node in the list is not ticked by
    /// this loop.
    /// </summary>
    public void SetCheckedNodes(ReadOnlyCollection<INode> checkedNodes)
    {
      if (viewModel == null)
        return;

      foreach (INode node in checkedNodes)
      {
        foreach (TreeViewItemViewModel item in viewModel.Nodes)
        {
          if (node.Id == item.Node.Id)
          {
            item.IsChecked = true;
          }
        }
      }
    }

    /// <summary>
    /// False when there is no model or no roots. Otherwise true unless some checkable root is
    /// unchecked or mixed; non-selectable roots are ignored.
    /// </summary>
    public bool AllItemsChecked
    {
      get
      {
        if (viewModel == null || viewModel.Nodes.Count == 0)
          return false;

        foreach (TreeViewItemViewModel item in viewModel.Nodes)
        {
          if (item.Node is ISelectableNode)
          {
            if (item.IsCheckable && item.IsChecked != true)
            {
              return false;
            }
          }
        }

        return true;
      }
    }

    /// <summary>
    /// Space toggles the selected item's tick. A mixed state clears to false, so the cycle runs
    /// null to false, false to true and true to false. Items that cannot be checked are left alone.
    /// </summary>
    private void TextBlock_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Space)
      {
        e.Handled = false;

        TreeViewItemViewModel tvi = (TreeViewItemViewModel)(sender as System.Windows.Controls.TreeView).SelectedItem;
        if (tvi == null) return;
        if (!tvi.IsCheckable) return;

        if (!tvi.IsChecked.HasValue) tvi.IsChecked = false;
        else tvi.IsChecked = (!tvi.IsChecked.Value) ? true : false;
      }
      else if (e.Key == Key.Return && (bool)(sender as System.Windows.DependencyObject).GetValue(KeyboardNavigation.AcceptsReturnProperty))
      {
        e.Handled = false;
      }
    }
    
    private void CheckBox_Checked(object sender, RoutedEventArgs e)
    {
      NodeCheckHandling(sender, e); 
    }

    private void CheckBox_Unchecked(object sender, System.Windows.RoutedEventArgs e)
    {
      NodeCheckHandling(sender, e);
    }

    private void OnItemSelected(object sender, RoutedEventArgs e)
    {
      // The node is stored before NodeSelection fires, so handlers that read SelectedNode see the
      // new value.
      TreeViewItemViewModel selectedItem = (TreeViewItemViewModel)(sender as System.Windows.Controls.TreeView).SelectedItem;
      selectedNode = selectedItem != null ? selectedItem.Node : null;
      NodeSelectionHandling(sender, e);
    }

    public INode SelectedNode
    {
      get
      {
        return selectedNode;
      }
      // Stores the node and marks a matching top-level item as selected, comparing by reference. A
      // deeper node is only stored.
      set
      {
        selectedNode = value;

        if (viewModel != null && viewModel.Nodes.Count > 0)
        {
          foreach (TreeViewItemViewModel item in viewModel.Nodes)
          {
            if (item.Node == selectedNode)
            {
              item.IsSelected = true;
            }
          }
        }
      }
    }
  }
}
