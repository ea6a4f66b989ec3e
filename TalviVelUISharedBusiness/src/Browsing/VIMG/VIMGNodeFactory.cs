/*
 * Builds tree nodes for browsing the volumes to include in a volume image backup. One Create makes
 * the single whole-machine node. The other turns each hot-add drive entry from the agent into a
 * selectable or unselectable volume node, according to the entry's selectable flag. Every other
 * node or object type throws NotSupportedException, and paging markers aren't supported.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Resources;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.VIMG
{
    [Serializable]
    internal class VIMGNodeFactory : INodeFactory
    {
        private IAgentInternal agent;
        private IContainerNode parent;

        public VIMGNodeFactory(IAgentInternal agent, IContainerNode parent)
        {
            if (agent == null)
                throw new System.ArgumentNullException("agent");

            this.agent = agent;
            this.parent = parent;
        }

        public INode Create(DataSourceType dataSourceType, NodeType nodeType)
        {
            if (nodeType == NodeType.BackupEntireMachine)
            {
                // The id is the whole-machine resource text with spaces removed, placed between
                // "$" and "$:\"; for example, text "A B" gives "$AB$:\". The internal path is
                // built the same way from the enum name of the backupEntireMachine prefix.
                string id = "$" + Enumerators.DataSourceType_BACKUP_ENTIRE_MACHINE.ToString().Replace(" ", "") + "$:\\";
                string internalName = Enumerators.DataSourceType_BACKUP_ENTIRE_MACHINE;
                string displayName = Enumerators.DataSourceType_BACKUP_ENTIRE_MACHINE;
                string internalPath = "$" + ((BackupEntireMachineSelectionPrefix)BackupEntireMachineSelectionPrefix.backupEntireMachine).ToString() + "$:\\";

                return new VIMGAllDrives(id, dataSourceType.ToString(), internalName, internalPath, displayName, agent);
            }

            throw new System.NotSupportedException();
        }

        public INode Create(IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry)
        {
            if (browseRequest == null)
                throw new System.ArgumentNullException("browseRequest");

            if (separator == null)
                throw new System.ArgumentException("separator");

            if (entry == null)
                throw new System.ArgumentNullException("entry");

            // The name is appended to the start location with no separator added, so start "" and
            // name "C:" give id "C:". The same string serves as both paths.
            string id = browseRequest.StartLocation + entry.spec.name;
            string displayName = entry.spec.displayName;
            string internalPath = id;
            string displayPath = id;

            INode node;

            ObjectType type;
            try
            {
                type = EnumParser.Parse<ObjectType>(entry.type);
            }
            catch (Exception e)
            {
                throw new System.NotSupportedException("Entry type not supported: " + entry.type, e);
            }

            switch (type)
            {
                case ObjectType.orHotAddDrive:
                    // Unselectable drives still appear, but as VIMGUnsupportedVolume nodes whose
                    // Selected setter rejects true; in both cases the display name also stands in
                    // as the internal name.
                    if (entry.selectable)
                    {
                        node = new VIMGVolume(id, displayName, displayName, internalPath, displayPath, agent, parent);
                    }
                    else
                    {
                        node = new VIMGUnsupportedVolume(id, displayName, displayName, internalPath, displayPath, agent, parent);    
                    }
                    break;

                default:
                    throw new System.NotSupportedException("Object type not supported: " + type.ToString());
            }

            return node;
        }
        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            throw new System.NotSupportedException();
        }
    }
}
