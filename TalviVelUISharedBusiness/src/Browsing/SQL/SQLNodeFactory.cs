/*
 * Builds tree nodes for SQL browsing from three kinds of agent input. Live VSS objects become
 * SQLInstance nodes, browse entries become SQLInstance or SQLDatabase nodes, and a position marker
 * becomes a More node that carries the next page request. Node ids are path strings joined with
 * the agent's separator by CreateNodeId. All nodes share the agent and the parent given to the
 * constructor, which may be null.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.Shared.Constants;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Browsing.SQL
{
	[Serializable]
	class SQLNodeFactory : ISQLNodeFactory
    {
        private IAgentInternal agent;
		private IContainerNode parent;

		internal SQLNodeFactory(IAgentInternal agent, IContainerNode parent)
        {
            if (agent == null)
                throw new System.ArgumentNullException("agent");

            this.agent = agent;
			this.parent = parent;
        }

		public INode Create(DataSourceType dataSourceType, NodeType nodeType)
		{
			throw new NotSupportedException();
		}

        /// <summary>
        /// Maps a live object to a VSS SQLInstance. Attribute pairs keyed by the VSS and VDI enum
        /// names supply the instance's internal name for each data source. Other attributes are
        /// ignored, a missing key leaves that name unset, and a null attributes array makes the
        /// loop throw.
        /// </summary>
        public INode Create(DataSourceLiveObject liveObject)
        {
            if (liveObject == null)
                throw new System.ArgumentNullException("liveObject");

            string id = liveObject.id;
            string displayName = liveObject.name;
            Pair[] attributes = liveObject.attributes;

            SQLInstance node = new SQLInstance(id, string.Empty, displayName, string.Empty, string.Empty, this.agent, this.parent);
            node.DataType = DataSourceType.VSS_SQL_SERVER; // this method is only for VSS instances
            node.NeedsTranslation = liveObject.localizeName;

            foreach (Pair attribute in attributes)
            {
                if (attribute.field == DataSourceType.VSS_SQL_SERVER.ToString())
                {
                    node.VSSInternalName = attribute.value;
                }

                if (attribute.field == DataSourceType.VDI_SQL_SERVER.ToString())
                {
                    node.VDIInternalName = attribute.value;
                }
            }

            return node;
        }

		public INode Create(IBrowseRequest browseRequest, string separator, ObjectEntryInfo entry)
		{
			if (browseRequest == null)
				throw new System.ArgumentNullException("browseRequest");

			if (separator == null)
				throw new System.ArgumentException("separator");

            if (entry == null)
                throw new System.ArgumentNullException("entry");

            // An empty separator falls back to a backslash; null was already rejected above.
            if (separator == string.Empty)
                separator = "\\";

            string id = CreateNodeId(browseRequest.StartLocation, separator, entry.spec.name);
		    string internalName = entry.spec.name;
            string displayName = entry.spec.displayName;

			INode node;

			ObjectType type;
			try
			{
				// A type string that doesn't parse becomes NotSupportedException, with the parse
				// error kept as the inner exception.
				type = EnumParser.Parse<ObjectType>(entry.type);
			}
			catch (Exception e)
			{
				throw new System.NotSupportedException("Entry type not supported: " + entry.type, e);
			}

			switch (type)
			{
				case ObjectType.orSQLInstance:
                    // Instances get the wildcard "*" as internal name and use their own id and
                    // display name as paths.
                    node = new SQLInstance(id, "*", displayName, id, displayName, this.agent, this.parent) { NeedsTranslation = entry.spec.localize };
					break;

                case ObjectType.orSQLDatabase:
					// A database's path is the request's start location, which is the id of the
					// node being expanded. Its display path is the last section of that location,
					// and for a VSS browse it is also passed through Shim.FixSQL2012InstanceName.
					string path = browseRequest.StartLocation;
					string displayPath = Common.SoapHelper.GetLastSection(path);

					SQLBrowseRequest sqlRequest = browseRequest as SQLBrowseRequest;
					if (sqlRequest != null)
					{
						if (sqlRequest.DataSourceType == DataSourceType.VSS_SQL_SERVER)
						{
							displayPath = Shim.FixSQL2012InstanceName(displayPath);
						}
					}
					
                    node = new SQLDatabase(id, internalName, displayName, path, displayPath, this.agent, this.parent);
					break;

				default:
                    throw new System.NotSupportedException("Object type not supported: " + type.ToString());
			}

			return node;
		}

        /// <summary>
        /// Joins the start location and the name with exactly one separator between them and one at
        /// the end. For example, start "SRV" or "SRV\", separator "\" and name "db1" both give
        /// "SRV\db1\"; an empty start gives "db1\".
        /// </summary>
        public static string CreateNodeId(string startLocation, string separator, string name)
        {
            string id = startLocation;
            if (id != string.Empty && !id.EndsWith(separator))
            {
                id += separator;
            }

            id += name;
            if (!id.EndsWith(separator))
            {
                id += separator;
            }

            return id;
        }

		public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
		{
			if (browseRequest == null)
				throw new System.ArgumentNullException("browseRequest");

			if (position == null)
				throw new System.ArgumentNullException("position");

			// The More id uses the separator as the name. Start "SRV\" gives "SRV\\", and an empty
			// start gives "\".
			string id = CreateMoreNodeId(browseRequest.StartLocation, position.separator);

			// The page number is incremented on the request passed in before the More node stores
			// it, so the request the More node holds already points at the next page. The caller's
			// request object is changed as well.
			browseRequest.IncrementPageNumber();
			return new More(id, this.agent, this.parent, browseRequest);
		}

        private string CreateMoreNodeId(string startLocation, string separator)
		{
			return CreateNodeId(startLocation, separator, separator);
		}
    }
}
