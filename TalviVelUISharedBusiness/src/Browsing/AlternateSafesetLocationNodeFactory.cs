using System;

using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using static TalviVel.UI.Shared.Business.Agents.SystemInfo;
using TalviVel.UI.Shared.Business.Browsing.AlternateSafesetLocation;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Browsing
{    
    /// <summary>
    /// Defines the logic necessary to create the various browse nodes of the alternate backup set location on the agent.
    /// </summary>
    [Serializable]
    internal class AlternateSafesetLocationNodeFactory : INodeFactory
    {
        private IAgentInternal agent;
        private IContainerNode parent;       

        public AlternateSafesetLocationNodeFactory(IAgentInternal agent, IContainerNode parent)
        {
            if( agent == null )
            {
                throw new ArgumentNullException( "agent" );
            }

            this.agent = agent;
            this.parent = parent;
        }

        #region Implementation of INodeFactory
        /// <summary>
        /// Creates nodes, given the datasource type of this object, and the node type.  This method is 
        /// not applicable for browse creation.
        /// </summary>
        public INode Create(DataSourceType dataSourceType, NodeType nodeType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Creates a root node (AlternateRootNode) or a folder node (AlternateChildNode)
        /// based on the object type of the ObjectEntryInfo and the data source type of the browse request.
        /// </summary>
        public INode Create( IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry )
        {
            // Validate arguments and state.
            if( browseRequest == null )
            {
                throw new ArgumentNullException( "browseRequest" );
            }
            if( separator == null )
            {
                // Only null is rejected here; an empty separator is taken from the agent OS below.
                throw new ArgumentException( "separator" );
            }
            if( entry == null )
            {
                throw new ArgumentNullException( "entry" );
            }
            // Non-browseable entries are rejected, so callers must filter them out first.
            if( ! entry.browseable )
            {
                throw new NotSupportedException( "Non-browseable entries are not supported." );
            }

            if( separator == string.Empty )
            {
                separator = DetermineSeparatorBasedOnAgentType();
            }

            string id = CreateNodeId( browseRequest.StartLocation, separator, entry.spec.name );
            string displayText = entry.spec.displayName;

            INode node = null;

            ObjectType type;
            // Unknown type strings are wrapped so that callers always get NotSupportedException.
            try
            {
                type = EnumParser.Parse<ObjectType>( entry.type );
            }
            catch( Exception e )
            {
                throw new NotSupportedException( "Entry type not supported: " + entry.type, e );
            }

            // Assumes an object browse request, since a catalog request would give null and throw
            // NullReferenceException below.
            IObjectBrowseRequest objBrowseRequest = browseRequest as IObjectBrowseRequest;
            switch( type )
            {
                case ObjectType.Drive:
                    // Drives and roots both become root nodes. The ID is used as the internal and
                    // display path.
                    node = new AlternateRootNode(id, displayText, displayText, id, id, agent, parent, objBrowseRequest.DataSourceType);
                    break;
                case ObjectType.Root:
                    node = new AlternateRootNode(id, displayText, displayText, id, id, agent, parent, objBrowseRequest.DataSourceType);
                    break;                
                case ObjectType.Folder:
                    node = new AlternateChildNode(id, displayText, displayText, id, id, agent, parent, objBrowseRequest.DataSourceType);
                    break;                
                default:
                    throw new NotSupportedException("Object type not supported: " + type.ToString());
            }

            return node;
        }

        private string DetermineSeparatorBasedOnAgentType()
        {
            // The choice depends on the agent's OS; an unknown super type throws.
            SuperType osSuperType = agent.SystemInfo.OsSuperType;
            switch( osSuperType )
            {
                case SuperType.WINDOWS:
                case SuperType.NETWARE:
                    return @"\";
                case SuperType.UNIX:
                    return "/";
                default:
                    throw new NotSupportedException("Unsupported OS super type " + agent.SystemInfo.OsSuperType.ToString());
            }
        }

        /// <summary>
        /// Creates a More node that can be used to retrieve the next page of results, and increments
        /// the page number of the browse request.
        /// </summary>
        public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
        {
            // Validate arguments and state.
            if( browseRequest == null )
            {
                throw new ArgumentNullException( "browseRequest" );
            }
            if( position == null )
            {
                throw new ArgumentNullException( "position" );
            }

            // The ID is built before the page is incremented. The More node gets this same request
            // object, now pointing at the next page.
            string id = CreateMoreNodeId( browseRequest.StartLocation, position.separator );
            browseRequest.IncrementPageNumber();
            return new More(
                id, 
                agent, 
                parent, 
                browseRequest );                        
        }
        
        /// <summary>
        /// For example, start 'C:\' with name 'foo' gives 'C:\foo\', and an empty start with name
        /// 'C:' and '\' gives 'C:\'.
        /// </summary>
        private string CreateNodeId( string startLocation, string separator, string name )
        {
            string id = startLocation;

            // Only append the separator if needed (to avoid double separators, e.g. 'c:\\foo').  This
            // should only occur with root paths, as non-root paths don't contain separators.
            if( id != string.Empty && !id.EndsWith( separator ) )
            {
                id += separator;
            }

            id += name;

            // Only append the separator if needed (to avoid double separators, e.g. 'mnt\'); we need
            // to append separators for directories, for IDs, to maintain proper parent/child stubbing.
            if( !id.EndsWith( separator ) )
            {
                id += separator;
            }

            return id;
        }

        /// <summary>
        /// Uses the separator as the name, so start 'C:\foo\' gives 'C:\foo\\\'. This is a child ID
        /// that cannot clash with a real folder.
        /// </summary>
        private string CreateMoreNodeId( string startLocation, string separator )
        {
            return CreateNodeId( startLocation, separator, separator );
        }

        #region Required Properties from INodeFactory
        public bool NeedsTranslation
        {
            get { return false; }
        }
        #endregion
        #endregion
    }
}
