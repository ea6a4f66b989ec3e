/*
 * Tree node for a volume that appears in a volume image browse but can't be chosen. Unlike
 * VIMGVolume, it doesn't implement ISelectableNode. It shows the volume image icon and node type
 * and keeps its selection permanently false.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Resources;

namespace TalviVel.UI.Shared.Business.Browsing.VIMG
{
    [Serializable]
    class VIMGUnsupportedVolume : AbstractNode
    {
        protected bool selected;
        protected bool opened;
        protected bool loaded;
        protected List<INode> children;

        public VIMGUnsupportedVolume(string id, string internalName, string displayName, string internalPath, string displayPath, TalviVel.UI.Shared.Business.Agents.IAgentInternal agent, IContainerNode parent)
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
                // Setting true always throws. Setting false is accepted but changes nothing and
                // raises no notification, since selected is never written here.
                if (this.ImplicitlySelected)
                    throw new System.InvalidOperationException("An implicitly selected node cannot be selected.");

                if (value)
                    throw new System.InvalidOperationException("This node type is not selectable.");
            }
        }

        public override IconType IconType
        {
            get { return IconType.VolumeImage; }
        }

        public override NodeType NodeType
        {
            get { return NodeType.VolumeImage; }
        }
    }
}
