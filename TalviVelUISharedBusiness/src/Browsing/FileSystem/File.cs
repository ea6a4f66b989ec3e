/*
 * A leaf node for a single file that can be selected explicitly unless the base marks it
 * implicitly selected, and that raises a Selected change notification only when the value actually
 * changes.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    [Serializable]
    internal class File : AbstractNode, ISelectableNode
    {
        protected bool selected;

        public File(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
        }

        public override IconType IconType
        {
            get
            {
                return IconType.File;
            }
        }

        public override NodeType NodeType
        {
            get
            {
                return NodeType.File;
            }
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                // The implicit-selection check runs before the equality check, so even setting the
                // current value throws while the node is implicitly selected.
                if (base.ImplicitlySelected)
                {
                    throw new InvalidOperationException("An implicitly selected node cannot be selected.");
                }
                // Skipping equal values keeps listeners from being notified of no-op sets.
                if (this.selected != value)
                {
                    this.selected = value;
                    this.NotifyPropertyChanged("Selected");
                }
            }
        }
    }
}
