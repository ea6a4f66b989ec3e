/*
 * A "more" placeholder node in a paged browse tree. It holds the browse request for the next page.
 * Opening it hands the node to the parent container's OpenMore, so the parent fetches that page.
 * It never reports itself as opened and cannot be closed. It rejects the credentials overload of
 * Open, and its internal path is the request's page number.
 */
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Resources;
using TalviVel.UI.Shared.Logging;
using System.Runtime.Serialization;
using System;

namespace TalviVel.UI.Shared.Business.Browsing
{
    // No DataContract here.
    [Serializable]
    internal class More : AbstractNode, IExpandableNode
    {
        /// <summary>
        /// When built by VsphereNodeFactory.CreateMore, this request already has its page number
        /// advanced to the page this node stands for.
        /// </summary>
        private IBrowseRequest browseRequest;

        public More(string id, IAgentInternal agent, IContainerNode parent, IBrowseRequest browseRequest) :
                            base(id, string.Empty, BrowseMessages.MoreNode, string.Empty, string.Empty, agent, parent)
        {
            // InternalPath and the parent's OpenMore read the request, so a missing one is
            // rejected up front.
            if (browseRequest == null)
            {
                throw new ArgumentNullException("browseRequest");
            }
            this.browseRequest = browseRequest;
        }

        public IBrowseRequest BrowseRequest
        {
            get
            {
                return browseRequest;
            }
        }

        public override IconType IconType
        {
            get
            {
                return IconType.More;
            }
        }

        public override NodeType NodeType
        {
            get
            {
                return NodeType.More;
            }
        }

        // These two methods are basically doing something that is not same as the interface defines.
        public bool Opened
        {
            get
            {
                return false;   
            }            
        }

        public void Open()
        {
            // Loading is delegated to the parent, which owns the child list this node sits in.
            parent.OpenMore(this);
        }
        public void Open(Credentials credentials)
        {
            // this function shouldn't be called
            throw new NotImplementedException();
        }

        public void Close()
        {
            // A placeholder has nothing to collapse, so closing is refused outright.
            throw new NotSupportedException();
        }

        public override string InternalPath
        {
            get
            {
                // For example, a request on page 3 gives the path "3".
                return browseRequest.PageNumber.ToString();
            }
        }
    }
}
