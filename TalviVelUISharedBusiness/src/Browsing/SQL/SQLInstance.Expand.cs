using System.Collections.Generic;

namespace TalviVel.UI.Shared.Business.Browsing.SQL
{
    internal partial class SQLInstance
    {
        /// <summary>
        /// Opens with the credentials of the last Open; the children are loaded only once.
        /// </summary>
        public void Open()
        {
            if (this.loaded)
            {
                this.opened = true;
            }
            else
            {
                this.Open(this.credentials);
            }
        }

        /// <summary>
        /// Replaces the More node with the page of databases it stands for.
        /// </summary>
        public void OpenMore(IExpandableNode more)
        {
            IEnumerable<INode> childNodes = ((IObjectBrowseTree)this.Tree).GetChildNodes(this.Id, ((More)more).BrowseRequest.PageNumber, this.credentials);
            this.children.Remove(more);
            this.children.AddRange(childNodes);

            BrowseTreeEventArgs args = new BrowseTreeEventArgs();
            foreach (INode node in childNodes)
            {
                args.IncludeAddedNode(node);
            }
            args.IncludeRemovedNode(more);
            this.Tree.NotifyOnChanged(this, args);
        }
    }
}
