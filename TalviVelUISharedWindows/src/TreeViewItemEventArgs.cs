/*
 * Pairs an item view model with the exception thrown while loading its children, for
 * TreeViewModel's failure event.
 */
using System;

namespace TalviVel.UI.Shared.Windows
{
  public class TreeViewItemEventArgs
  {
    public TreeViewItemEventArgs(TreeViewItemViewModel item, Exception exception)
    {
      Item = item;
      Exception = exception;
    }

    public TreeViewItemViewModel Item { get; set; }
    public Exception Exception { get; set; }
  }
}
