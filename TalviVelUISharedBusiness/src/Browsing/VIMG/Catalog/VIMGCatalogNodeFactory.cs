/*
 * Turns the catalog entries of a volume image browse into tree nodes. Create checks its arguments
 * and parses the entry's type string. CreateCatalogNode then picks the node class: failed images,
 * incomplete images, plain images, app-aware SQL Server containers, and SQL instances and
 * databases. The SQL nodes also get the entry date, and instances get the job reference too.
 * Paging markers aren't supported.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Business.Browsing.SQL.Catalog;
using JobType = TalviVel.UI.Shared.Business.Jobs.JobType;

namespace TalviVel.UI.Shared.Business.Browsing.VIMG.Catalog
{
	[Serializable]
	class VIMGCatalogNodeFactory : ICatalogNodeFactory
	{
		private IAgentInternal agent;
		private IContainerNode parent;
		private JobReference jobReference;

		public VIMGCatalogNodeFactory(IAgentInternal agent, IContainerNode parent, JobReference jobReference)
		{
			if (agent == null)
				throw new System.ArgumentNullException("agent");

			if (jobReference == null)
				throw new System.ArgumentNullException("jobReference");

			this.agent = agent;
			this.parent = parent;
			this.jobReference = jobReference;
		}

		public ICatalogNode Create(IBrowseRequest browseRequest, string separator, SafesetEntryInfo entry)
		{
			if (browseRequest == null)
				throw new System.ArgumentNullException("browseRequest");

			// Unlike the SQL factory, this factory rejects an empty separator instead of replacing
			// it with a default.
			if (String.IsNullOrEmpty(separator))
				throw new System.ArgumentException("Cannot be null or empty.", "separator");

			if (entry == null)
				throw new System.ArgumentNullException("entry");

			ObjectType type;
			try
			{
				// A type string that doesn't parse becomes NotSupportedException, with the
				// original error kept as the inner exception.
				type = EnumParser.Parse<ObjectType>(entry.type);
			}
			catch (Exception e)
			{
				throw new System.NotSupportedException("Entry type not supported: " + entry.type, e);
			}

			return this.CreateCatalogNode(entry, type);
		}

		public IExpandableNode CreateMore(IBrowseRequest browseRequest, BrowsePosition position)
		{
			throw new NotSupportedException();
		}

		private ICatalogNode CreateCatalogNode(SafesetEntryInfo entry, ObjectType objectType)
		{
			// The id, the internal name and both paths all use the entry's spec name as is, not
			// joined to the request's start location.
			string id = entry.spec.name;
			string internalName = entry.spec.name;
			string displayName = entry.spec.displayName;
			string internalPath = entry.spec.name;
			string displayPath = entry.spec.name;
			DateTime? dateOfLastUpdate;

			try
			{
				// An entry date that AgentDateTime can't convert leaves the date null instead of
				// failing the whole browse; only the SQL nodes below receive it.
				dateOfLastUpdate = (new AgentDateTime(entry.date)).DateTime;
			}
			catch
			{
				dateOfLastUpdate = null;
			}

			ICatalogNode node;

			switch (objectType)
			{
				case ObjectType.orIncompleteImage:
					node = new VIMGCatalogIncompleteNode(id,
						internalName, displayName,
						internalPath, displayPath,
						entry.safesetId, entry.size,
						this.agent, this.parent);
					break;

				case ObjectType.orFailedImage:
					node = new VIMGCatalogFailedNode(id,
						internalName, displayName,
						internalPath, displayPath,
						entry.safesetId, entry.size,
						this.agent, this.parent);
					break;

				case ObjectType.orCatalogContainer:
					node = new VIMGCatalogNode(id,
						internalName, displayName,
						internalPath, displayPath,
						entry.safesetId, entry.size,
						this.agent, this.parent);
					break;

				// App-aware SQL Server entries reuse VIMGCatalogNode and differ only by node type.
				case ObjectType.orAppAwareSQLServer:
					node = new VIMGCatalogNode(id,
						internalName, displayName,
						internalPath, displayPath,
						entry.safesetId, entry.size,
						this.agent, this.parent, NodeType.SqlServer);
					break;

				// Only the SQL instance node gets the job reference; both SQL nodes are tagged
				// with the VolumeImage job type.
				case ObjectType.orSQLInstance:
					node = new CatalogSQLInstance(id,
						internalName, displayName,
						internalPath, displayPath,
						entry.safesetId, dateOfLastUpdate, entry.size, this.jobReference,
						this.agent, this.parent, JobType.VolumeImage);
					break;

				case ObjectType.orSQLDatabase:
					node = new CatalogSQLDatabase(id,
						internalName, displayName,
						internalPath, displayPath,
						entry.safesetId, dateOfLastUpdate, entry.size,
						this.agent, this.parent, JobType.VolumeImage);
					break;

				default:
				    throw new NotSupportedException("Object type not supported: " + objectType.ToString());
			}

			return node;
		}
	}
}
