using System;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.Exchange
{
    /// <summary>
    /// A node that represents a mailbox selection within a 2003-style backup set.
    /// </summary>
    [Serializable]
    internal class Exchange2003MailBoxNode : AbstractNode, ISelectableNode
    {
        protected bool selected;

        public Exchange2003MailBoxNode(string id, string internalName, string displayName,
            string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
        }

        /// <summary>
        /// Gets/sets whether or not this node is explicitly selected. Emits a notification when
        /// this node is selected or unselected, so the UI can be updated.
        /// </summary>
        public bool Selected
        {
            get { return this.selected; }
            set
            {
                // The notification is raised only on a real change. This leaf has no children to
                // cascade to.
                if (this.selected != value)
                {
                    this.selected = value;
                    NotifyPropertyChanged("Selected");
                }
            }
        }

        public override IconType IconType
        {
            get { return IconType.Exchange2003MailBoxFolder; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Exchange2003MailBoxFolder; }
        }
    }
}
