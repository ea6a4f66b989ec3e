using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    /// <summary>
    /// Builds live file-system nodes for browse results; every node it creates gets the parent
    /// passed in here, and that parent may be null.
    /// </summary>
    [Serializable]
    internal class FileSystemNodeFactory : INodeFactory
    {
        private IAgentInternal agent;
        private IContainerNode parent;

        public FileSystemNodeFactory(IAgentInternal agent, IContainerNode parent) 
        {
            if (agent == null)
                throw new ArgumentNullException("agent");

            this.agent = agent;
            this.parent = parent;
        }

        public INode Create(DataSourceType dataSourceType, NodeType nodeType)
        {
            // check if the node is a "Backup Entire Machine"
            if (nodeType == NodeType.BackupEntireMachine)
            {  
                // get the node id
                string id = "$" + Resources.Enumerators.DataSourceType_BACKUP_ENTIRE_MACHINE.ToString().Replace(" ", "") + @"$:\";

                // get the internal and display names
                string internalName = Resources.Enumerators.DataSourceType_BACKUP_ENTIRE_MACHINE;
                string displayName = Resources.Enumerators.DataSourceType_BACKUP_ENTIRE_MACHINE;

                // get the internal path
                string internalPath = "$" + BackupEntireMachineSelectionPrefix.LocalDrive + @"$:\";

                // create the new BackupEntireMachine node
                return new LocalFilesAllDrives(id, dataSourceType.ToString(), displayName, internalPath, internalName, agent);
            }
            else
            {
                // requested node type not supported
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Maps one browse entry to a Device, Folder or File node; any other entry type raises
        /// NotSupportedException.
        /// </summary>
        public INode Create(IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry) 
        {
            if (browseRequest == null)
                throw new ArgumentNullException("browseRequest");
            if (separator == null)
                throw new ArgumentException("separator");
            if (entry == null)
                throw new ArgumentNullException("entry");

            // An empty separator means "use the agent's separator"; a null one is rejected above
            // with ArgumentException.
            if (separator == string.Empty)
                separator = agent.GetFileSystemSeparator();

                // create node id from the startlocation, the separator, and the entry name
            string id = CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
                
            // the internal (server-side) name and the display (client-side) name are the same thing
            string displayName = entry.spec.displayName;
                
            // the type specified by the entry have to be converted from string to ObjectType
            INode node;
            // A type string that fails to parse is wrapped in NotSupportedException so callers see
            // one exception type for unknown entries.
            ObjectType objType;
            try
            {
                objType = Utility.EnumParser.Parse<ObjectType>(entry.type);
            }
            catch (Exception exc)
            {
                throw new NotSupportedException("Entry type not supported: " + entry.type, exc);
            }

                // create the appropriate type of node
            switch (objType)
            {
                case ObjectType.Device:
                    node = new Device(id, displayName, displayName, id, id, agent, parent);
                    break;

                case ObjectType.Folder:
                    node = new Folder(id, displayName, displayName, id, id, agent, parent);
                    break;

                case ObjectType.File:
                    // Files keep the folder being browsed as their path instead of their own id,
                    // which ends with a separator like a folder id.
                    node = new File(id, displayName, displayName, browseRequest.StartLocation, browseRequest.StartLocation, agent, parent);
                    break;

                default:
                    throw new NotSupportedException("Object type not supported: " + objType.ToString());
            }

            // return the node created        
            return node;
        }

        /// <summary>
        /// The page number is advanced before the More node is built, so the request the More node
        /// holds already points at the next page.
        /// </summary>
        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position) 
        {
            if (browseRequest == null)
                throw new ArgumentNullException("browseRequest");
            if (position == null)
                throw new ArgumentNullException("position");

            // create node id from the startlocation and the separator
            string id = CreateMoreNodeId(browseRequest.StartLocation, position.separator);

            // increment the browse request page number for future use
            browseRequest.IncrementPageNumber();

            // create the more node
            return new More(id, this.agent, this.parent, browseRequest);
        }

        /// <summary>
        /// With start "C:" and separator "\", name "Data" gives "C:\Data\"; an empty start gives
        /// "Data\". The result always ends with the separator.
        /// </summary>
        private string CreateNodeId(string startLocation, string separator, string name) 
        {
            string id = startLocation;
            
            // if the startLocation is something other than the initial location and doesn't end with the separator then append the separator
            if (id != string.Empty && !id.EndsWith(separator))
                id += separator;

            // append the name
            id += name;
            
            // folders are within collections
            // thus all folders end with the separator 
            if (!id.EndsWith(separator))
                id += separator;

            return id;
        }

        /// <summary>
        /// Passing the separator as the name gives an id like "C:\Data\\", which cannot clash with
        /// any child folder id.
        /// </summary>
        private string CreateMoreNodeId(string startLocation, string separator)
        {
            return CreateNodeId(startLocation, separator, separator);
        }

        public bool NeedsTranslation
        {
            get
            {
                return false;
            }
        }
    }
}
