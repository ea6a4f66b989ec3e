using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.Utility;
using JobType = TalviVel.UI.Shared.Business.Jobs.JobType;

namespace TalviVel.UI.Shared.Business.Browsing.SQL.Catalog
{
    /// <summary>
    /// Represents a factory of SQL component nodes, specifically for safeset catalog
    /// objects.
    /// </summary>
    [Serializable]
    internal class SQLCatalogNodeFactory : ICatalogNodeFactory
    {
        IAgentInternal agent;
        IContainerNode parent;
        JobReference jobReference;
        JobType jobType;

        /// <summary>
        /// Constructor
        /// </summary>
        public SQLCatalogNodeFactory(IAgentInternal agent, IContainerNode parent, JobReference jobReference, JobType jobType)
        {
            // The agent is used later by CreateMore; the parent may be null for root nodes.
            if (null == agent)
                throw new ArgumentNullException("agent");

            if (null == jobReference)
                throw new ArgumentNullException("jobReference");

            this.agent = agent;
            this.parent = parent;
            this.jobReference = jobReference;
            this.jobType = jobType;
        }

        #region ICatalogNodeFactory Members

        /// <summary>
        /// Create a node object based on the information provided in the browse request
        /// and the safeset entry object.
        /// </summary>
        /// <param name="browseRequest">The browse request used to retrieve this entry.</param>
        /// <param name="separator">The directory separator used by this agent.</param>
        /// <param name="entry">The safeset entry from which to create this node.</param>
        /// <returns>The node representing the entry.</returns>
        public ICatalogNode Create(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
        {
            // valdate parameters
            if (null == browseRequest)
                throw new ArgumentNullException("browseRequest");

            if (string.IsNullOrEmpty(separator))
                throw new ArgumentException("Cannot be null or empty.", "separator");

            if (null == entry)
                throw new ArgumentNullException("entry");

            ICatalogNode node;

            // determine the entry type and create the entry
            ObjectType objectType;

            try
            {
                // The entry type is text from the agent; any value that ObjectType cannot parse is
                // reported as unsupported.
                objectType = EnumParser.Parse<ObjectType>(entry.type);
            }
            catch (Exception ex)
            {
                throw new NotSupportedException("Entry type not supported: " + entry.type, ex);
            }

            switch (objectType)
            {
                case ObjectType.SQL_INST: // SQL Instance
                case ObjectType.SQL_DB: // SQL database object
                // Directory entries come back as incomplete database nodes.
                case ObjectType.SQL_DB_DIR: // SQL database directory object (for catalog)
                    node = this.CreateCatalogNode(browseRequest, separator, entry, objectType);
                    break;

                default:
                    throw new NotSupportedException("Object type not supported: " + objectType.ToString());
            } // switch

            return node;
        } // Create()


        /// <summary>
        /// Create a node object that represents an IExpandableNode, which is a node that signifies
        /// more information is available beyond this point in the tree.
        /// </summary>
        /// <param name="browseRequest">The original request used to retrieve the first page. This
        /// is intended to be passed, because it contains the information needed for continuing to request
        /// information from the agent.</param>
        /// <param name="position">The SOAP object containing the position information.</param>
        /// <returns>An expandable node created successfully.</returns>
        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            // validate parameters
            if (null == browseRequest)
                throw new ArgumentNullException("browseRequest");

            if (null == position)
                throw new ArgumentNullException("position");

            // create Id
            string nodeId = this.CreateMoreNodeId(browseRequest.StartLocation, position.separator);

            // increment the page number
            browseRequest.IncrementPageNumber();

            // create the catalog expandable node  ( a.k.a. CatalogMore object )
            uint safesetId = new System.Collections.Generic.List<uint>(((ICatalogBrowseRequest)browseRequest).SafesetIds)[0];
            // Only the first safeset id of the request goes into the "more" node, so paging
            // assumes the request holds a single safeset.
            return new CatalogMore(nodeId, safesetId, this.agent, this.parent, browseRequest);
        } // CreateMore(IBrowseRequest, BrowseInfo)

        #endregion // ICatalogNodeFactory Members


        #region Helpers
        /// <summary>
        /// Ends in a doubled separator, e.g. "A" and "\" give "A\\", and an empty location gives
        /// "\".
        /// </summary>
        private string CreateMoreNodeId(string startLocation, string separator)
        {
            // assemble the ID of the expandable node
            string nodeId = startLocation;
            if (nodeId != string.Empty && !nodeId.EndsWith(separator))
                nodeId += separator;

            // add another separator
            nodeId += separator;

            return nodeId;
        }

        /// <summary>
        /// Joins with exactly one separator, e.g. "A" plus "db" gives "A\db", and "A\" plus "db"
        /// also gives "A\db".
        /// </summary>
        private string CreateNodeId(string startLocation, string separator, string name)
        {
            // assemble the ID
            string nodeId = startLocation;
            if (nodeId != string.Empty && !nodeId.EndsWith(separator))
                nodeId += separator;

            nodeId += name;

            return nodeId;
        }

        /// <summary>
        /// Strips everything up to the last '$', then a leading ':' and a leading '\'. For example,
        /// "$SQL2012$:\INST" gives "INST".
        /// </summary>
        private string createDisplayPath(string internalPath)
        {
            string displayPath = internalPath;
            // A '$' at index 0 is not treated as a prefix, so only a '$' after the first character
            // triggers the strip.
            int index = internalPath.LastIndexOf('$');

            // if there is a data source prefix then remove it
            if(index > 0)
                
            {
                displayPath = internalPath.Substring(index+1);
            }

            // remove the leading ':', if it exists
            if(displayPath.Length > 0 && displayPath[0] == ':')
            {
                displayPath = displayPath.Remove(0,1);
            }

            // remove the leading '\', if it exists
            if(displayPath.Length > 0 && displayPath[0] == '\\')
            {
                displayPath = displayPath.Remove(0,1);
            }

            return displayPath;
        }

        private ICatalogNode CreateCatalogNode(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry, ObjectType objectType)
        {
            // declare the new node and create Id
            ICatalogNode newNode;
            string nodeId = this.CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);

            // get properties
            string internalName = entry.spec.name;
            string displayName = entry.spec.displayName;
            // The node's path is its parent's location, that is, the request's start location.
            string internalPath = browseRequest.StartLocation;
            string displayPath = this.createDisplayPath(internalPath);
            // Every node id ends in a separator, e.g. "A\db" becomes "A\db\", which the
            // SqlServer2012 Id fallback relies on.
            if (!nodeId.EndsWith(separator))
                nodeId += separator;

            // parse date
            DateTime? modificationTime;
            try
            {
                AgentDateTime agDT = new AgentDateTime(entry.date);
                modificationTime = agDT.DateTime;
            }
            catch
            {
                // A date that cannot be read leaves the time null rather than failing the whole
                // entry.
                modificationTime = null; // error could be due to WRONG type e.g. System.InvalidCastException
                                         // or invalid number of seconds
            }

            // determine the type of node
            if (objectType == ObjectType.SQL_INST)
            {
                // NeedsTranslation comes from the entry's localize flag.
                newNode = new CatalogSQLInstance(
                    nodeId,
                    internalName,
                    displayName,
                    internalPath,
                    displayPath,
                    entry.safesetId,
                    modificationTime,
                    entry.size,
                    this.jobReference,
                    this.agent,
                    this.parent,
                    this.jobType) { NeedsTranslation = entry.spec.localize };
            }

            // if it's a database object, then it must have the selectable flag set
            else if (objectType == ObjectType.SQL_DB
                     && entry.Selectable == true)
            {
                newNode = new CatalogSQLDatabase(
                    nodeId,
                    internalName,
                    displayName,
                    internalPath,
                    displayPath,
                    entry.safesetId,
                    modificationTime,
                    entry.size,
                    this.agent,
                    this.parent,
                    this.jobType);
            }

            // if the database object does not have a selectable flag, 
            // or the object is a database directory (of no interest),
            // create an incomplete node
            else if (objectType == ObjectType.SQL_DB
                     && entry.Selectable == false ||
                     objectType == ObjectType.SQL_DB_DIR)
            {
                newNode = new CatalogSQLDatabaseIncomplete(
                    nodeId,
                    internalName,
                    displayName,
                    internalPath,
                    displayPath,
                    entry.safesetId,
                    modificationTime,
                    entry.size,
                    this.agent,
                    this.parent);
            }
            else { newNode = null; } // this else branch is theoretically unreachable

            return newNode;
        } // CreateCatalogNode(IBrowseRequest, string, SafesetEntryInfo, ObjectType) : ICatalogNode
        #endregion // Helpers
    } // class SQLCatalogNodeFactory
}
