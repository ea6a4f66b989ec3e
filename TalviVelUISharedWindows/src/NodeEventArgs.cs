/*
 * Carries either a flag for check and selection events, or a node and the exception from a failed
 * child load; each constructor fills only its own members.
 */
using System;
using TalviVel.UI.Shared.Business.Browsing;

namespace TalviVel.UI.Shared.Windows
{
  public class NodeEventArgs : EventArgs
  {
    public bool Enabled { get; set; }
    public Exception Exception { get; set; }
    public INode Node { get; set; }

    public NodeEventArgs(bool flag)
    {
      Enabled = flag;
    }

    public NodeEventArgs(INode node, Exception exception)
    {
      this.Node = node;
      this.Exception = exception;
    }
  }
}
