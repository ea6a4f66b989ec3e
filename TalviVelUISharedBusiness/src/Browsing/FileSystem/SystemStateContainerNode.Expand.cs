using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    internal partial class SystemStateContainerNode
    {
        /// <summary>
        /// System state is browsed without credentials.
        /// </summary>
        public void Open(Credentials credentials)
        {
            this.Open();
        }

        /// <summary>
        /// The children are loaded in one piece, so there is never a More node to open.
        /// </summary>
        public void OpenMore(IExpandableNode more)
        {
            throw new NotSupportedException("System state children are not paged.");
        }
    }
}
