/*
 * Selectable tree node for one volume in a volume image browse, and the base class of
 * VIMGCatalogNode. It shows the volume image icon and node type and raises a Selected change
 * notification when its selection flips.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Browsing.VIMG
{
    [Serializable]
    class VIMGVolume : AbstractNode, ISelectableNode
    {
        protected bool selected;
        protected bool opened;
        protected bool loaded;
        protected List<INode> children;

        public VIMGVolume(string id, string internalName, string displayName, string internalPath, string displayPath, TalviVel.UI.Shared.Business.Agents.IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            this.selected = false;
            this.opened = false;
            this.loaded = false;
            this.children = new List<INode>();
        }

        public bool Selected
        {
            get { return this.selected; }
            set
            {
                // While the node is implicitly selected, any assignment throws, even one that
                // would leave the value unchanged.
                if (this.ImplicitlySelected)
                    throw new System.InvalidOperationException("An implicitly selected node cannot be selected.");

                // Comparing first keeps repeated assignments of the same value from raising
                // notifications.
                if (this.selected != value)
                {
                    this.selected = value;
                    NotifyPropertyChanged("Selected");
                }
            }
        }

        public override IconType IconType
        {
            get { return TalviVel.UI.Shared.Business.Browsing.IconType.VolumeImage; }
        }

        public override NodeType NodeType
        {
            get { return TalviVel.UI.Shared.Business.Browsing.NodeType.VolumeImage; }
        }
    }
}
