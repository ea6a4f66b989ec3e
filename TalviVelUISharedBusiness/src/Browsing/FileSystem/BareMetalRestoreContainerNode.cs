/*
 * A bare metal restore node that can hold children and loads them lazily from its owning tree.
 * Open fetches the children once, appends them to the cached list and sets the loaded flag. Close
 * only clears the opened flag, so reopening reuses the cached list without another browse.
 * Selected is a plain flag that does not touch the children.
 */
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    partial class BareMetalRestoreContainerNode : AbstractNode, IContainerNode {
        private bool opened;
        private bool loaded;
        private bool selected;
        private List<INode> children = new List<INode>();

        public BareMetalRestoreContainerNode(
            string id,
            string displayName,
            string internalName,
            string displayPath,
            string internalPath,
            IAgentInternal agent ) :
            base( id, internalName, displayName, internalPath, displayPath, agent, null ) {
        }

        public override IconType IconType {
            get { return IconType.File; }
        }

        public override NodeType NodeType {
            get { return NodeType.BMR; }
        }

        #region IContainerNode Members

        public IEnumerable<INode> Children {
            get { return children; }
        }

        #endregion

        #region ISelectableNode Members

        public bool Opened {
            get { return opened; }
        }

        public void Open( ) {
            // Children are requested only on the first Open, so repeated Open/Close cycles never
            // add duplicate children.
            if(!this.loaded) {
                IEnumerable<INode> childNodes = this.GetChildNodes( );
                children.AddRange( childNodes );
                loaded = true;
            }

            this.opened = true;
        }

        public void Close( ) {
            this.opened = false;
        }
        #endregion

        /// <summary>
        /// Returns a collection of the child nodes.
        /// </summary>
        protected virtual IEnumerable<INode> GetChildNodes( )
        {
            // The tree must implement IObjectBrowseTree or this cast throws. No credentials are
            // sent; BareMetalRestoreBrowseTree ignores them and browses every page for this Id.
            return ((IObjectBrowseTree)this.Tree).GetChildNodes( this.Id, null );
        }

        #region ISelectableNode Members
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }
        #endregion
    }
}
