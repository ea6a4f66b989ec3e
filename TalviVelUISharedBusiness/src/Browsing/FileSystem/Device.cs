/*
 * A folder node that differs from Folder only in reporting the Device icon and node type, so it
 * keeps Folder's container behaviour and constructor arguments.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    [Serializable]
    internal class Device : Folder
    {
        public Device(string id, string internalName, string displayName, string internalPath, string displayPath, IAgentInternal agent, IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
        }

        public override IconType IconType
        {
            get
            {
                return IconType.Device;
            }
        }

        public override NodeType NodeType
        {
            get
            {
                return NodeType.Device;
            }
        }
    }
}
