/*
 * Turns agent browse entries into bare-metal-restore tree nodes and builds the BMR root node.
 * Create parses each entry's type string, and only directory, drive and device entries become item
 * nodes. Each item id chains the factory's parentId, the entry name and a separator.
 * CreateRootNode picks the Linux or the standard container from the agent's features, and
 * FileSystemBrowseTree.getDataSourceType recognises either root id as BMR.
 */
using System;

using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Resources;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    internal partial class BareMetalRestoreNodeFactory : INodeFactory
    {
        private IAgentInternal agent;
        private string parentId;

        /// <summary>
        /// Both arguments are required; parentId may be empty but not null, since it is the prefix
        /// of every id that Create builds.
        /// </summary>
        public BareMetalRestoreNodeFactory(IAgentInternal agent, string parentId)
        {
            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }

            if (parentId == null)
            {
                throw new ArgumentNullException("parentId");
            }

            this.agent = agent;
            this.parentId = parentId;
        }

        public INode Create(IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry)
        {
            if (browseRequest == null)
            {
                throw new ArgumentNullException("browseRequest");
            }
            if (separator == null)
            {
                throw new ArgumentException("separator");
            }
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            // An empty separator means the caller left the choice open, so the agent's file system
            // separator is used instead.
            if (separator == string.Empty)
            {
                separator = agent.GetFileSystemSeparator();
            }

            ObjectType objectType;
            // A type string that EnumParser cannot map is rethrown as NotSupportedException with
            // the original as the inner exception, so callers see one exception type for unknown
            // and for unsupported entries.
            try
            {
                objectType = EnumParser.Parse<ObjectType>(entry.type);
            }
            catch (Exception ex)
            {
                throw new NotSupportedException("Entry type not supported: " + entry.type, ex);
            }
            switch (objectType)
            {
                case ObjectType.Directory:
                case ObjectType.Drive:
                case ObjectType.Device:
                    {
                        // Example: parentId "disks/", entry name "sda" and separator "/" give the
                        // id "disks/sda/", whose trailing separator makes it the prefix for the
                        // next level. The id is passed twice, and the bare name is passed for the
                        // remaining name and path arguments.
                        string id = parentId + entry.spec.name + separator;
                        string display = entry.spec.name;
                        return new BareMetalRestoreItemNode(
                            id,
                            display,
                            display,
                            id,
                            display,
                            agent,
                            parentId);
                    }
                // Any other parsed type, such as a plain file, ends the browse with
                // NotSupportedException rather than being skipped.
                default:
                    throw new NotSupportedException("Object type not supported: " + objectType.ToString());
            }
        }

        public INode CreateRootNode()
        {
            string id;
            string displayName = Enumerators.DataSourceType_BMR;

            IContainerNode node;
            // parentId plays no part here; the root ids come from BareMetalRestoreBrowseTree, the
            // internal name is the BareMetalRestore data source name, and the display name and
            // display path share the localized BMR label.
            if (agent.AgentFeatures.SupportsLinuxBareMetalRestore)
            {
                id = BareMetalRestoreBrowseTree.LinuxRootId;
                node = new LinuxBareMetalRestoreContainerNode(id, displayName, DataSourceType.BareMetalRestore.ToString(), displayName, id, agent);
            }
            else
            {
                id = BareMetalRestoreBrowseTree.RootId;
                node = new BareMetalRestoreContainerNode(id, displayName, DataSourceType.BareMetalRestore.ToString(), displayName, id, agent);
            }

            return node;
        }
    }
}
