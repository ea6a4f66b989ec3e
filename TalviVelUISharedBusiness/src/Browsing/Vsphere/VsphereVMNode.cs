/*
 * A selectable leaf node for one virtual machine in a live vSphere browse. It reports the VM icon
 * and node type, and its Selected setter raises a change notification only when the value really
 * changes.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.Vsphere
{
    [Serializable]
    internal class VsphereVMNode : AbstractNode, ISelectableNode
    {
        protected bool selected;

        public VsphereVMNode(string id, string internalName, string displayName, string internalPath, 
                                      string displayPath, IAgentInternal agent, IContainerNode parent) :
                        base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                // Equal values are skipped, so setting true twice notifies only once and listeners
                // see only real changes.
                if (this.selected != value)
                {
                    this.selected = value;
                    this.NotifyPropertyChanged("Selected");
                }
            }
        }

        public override IconType IconType
        {
            get
            {
                return IconType.VM;
            }
        }

        public override NodeType NodeType
        {
            get
            {
                return NodeType.VM;
            }
        }
    }
}
