using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    partial class BareMetalRestoreContainerNode
    {
        /// <summary>
        /// Bare metal restore devices are browsed without credentials.
        /// </summary>
        public void Open(Credentials credentials)
        {
            this.Open();
        }

        /// <summary>
        /// The devices are loaded in one piece, so there is never a More node to open.
        /// </summary>
        public void OpenMore(IExpandableNode more)
        {
            throw new NotSupportedException("Bare metal restore devices are not paged.");
        }

        public void UnselectAll()
        {
            this.selected = false;
            foreach (INode child in this.children)
            {
                ISelectableNode selectable = child as ISelectableNode;
                if (selectable != null)
                {
                    selectable.Selected = false;
                }
            }
        }
    }
}
