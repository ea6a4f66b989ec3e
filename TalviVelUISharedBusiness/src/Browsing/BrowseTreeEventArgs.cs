/*
 * Tells handlers of a tree change which nodes were added and which were removed.
 * AbstractBrowseTree fills the added list with every root node after the first root load.
 */
using System;
using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public class BrowseTreeEventArgs : EventArgs
    {
        private List<INode> addedNodes;
        private List<INode> removedNodes;

        public BrowseTreeEventArgs()
        {
            this.addedNodes = new List<INode>();
            this.removedNodes = new List<INode>();
        }

        public IEnumerable<INode> AddedNodes
        {
            get { return this.addedNodes; }
        }

        public IEnumerable<INode> RemovedNodes
        {
            get { return this.removedNodes; }
        }

        /// <summary>
        /// Only code in this assembly can add entries, so handlers see a fixed set. Null is
        /// rejected here, which lets handlers iterate without null checks.
        /// </summary>
        internal void IncludeAddedNode(INode addedNode)
        {
            if (addedNode == null)
            {
                throw new ArgumentNullException("addedNode");
            }
            this.addedNodes.Add(addedNode);
        }

        internal void IncludeRemovedNode(INode removedNode)
        {
            if (removedNode == null)
            {
                throw new ArgumentNullException("removedNode");
            }
            this.removedNodes.Add(removedNode);
        }
    }
}
