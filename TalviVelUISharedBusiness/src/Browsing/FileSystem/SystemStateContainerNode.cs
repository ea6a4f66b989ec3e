/*
 * An expandable system-state container that loads its children once, on the first Open, by asking
 * the owning tree for the children of its own id. Closing only clears the opened flag, so
 * reopening reuses the cached list. UnselectAll walks the loaded children, recursing into
 * containers and clearing the flag on other selectable nodes.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    internal partial class SystemStateContainerNode : AbstractNode, IContainerNode, ISelectableNode
    {
    #region Private Members

        protected bool selected;
        protected bool opened;
        protected bool loaded;
        protected List<INode> children;
        protected NodeType nodeType;

    #endregion

    #region Creator

        /// <summary>
        /// The id doubles as the internal path and the display name as the display path, and the
        /// node has no parent.
        /// </summary>
        public SystemStateContainerNode(string id, string internalName, string displayName, NodeType nodeType, IAgentInternal agent)
            :
            base(id, internalName, displayName, id, displayName, agent, null)
        {
            this.nodeType = nodeType;

            this.opened = false;
            this.selected = false;
            this.loaded = false;
            this.children = new List<INode>();
        }

    #endregion

    #region Properties

        public bool Opened
        {
            get
            {
                return this.opened;
            }
        }

        public override IconType IconType
        {
            get
            {
                return IconType.Folder;
            }
        }

        public override NodeType NodeType
        {
            get
            {
                return this.nodeType;
            }
        }

    #endregion

    #region IContainerNode Members

        public void Close()
        {
            this.opened = false;
        }

        public void Open()
        {
            // If loading throws, loaded stays false and a later Open tries again.
            if (!this.loaded)
            {
                IEnumerable<INode> childNodes = this.GetChildNodes();
                this.children.AddRange(childNodes);

                this.loaded = true;
            }

            this.opened = true;
        }

        protected virtual IEnumerable<INode> GetChildNodes()
        {
            // The direct cast throws InvalidCastException if the owning tree is not an
            // IObjectBrowseTree; credentials are passed as null.
            return ((IObjectBrowseTree)this.Tree).GetChildNodes(this.id, null);
        }

        public void UnselectAll()
        {
            this.Selected = false;

            // Only children already loaded by Open are visited; a container that was never opened
            // has an empty list and clears just its own flag.
            foreach (INode child in this.children)
            {
                IContainerNode node = child as IContainerNode;
                if (node != null)
                {
                    node.UnselectAll();
                }
                else
                {
                    ISelectableNode selectable = child as ISelectableNode;
                    if (selectable != null)
                    {
                        selectable.Selected = false;
                    }
                }
            }
        }

        public IEnumerable<INode> Children
        {
            get
            {
                return this.children;
            }
        }

    #endregion

    #region ISelectableNode Members

        public bool Selected { get; set; }

    #endregion
    }
}
