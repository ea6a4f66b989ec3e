/*
 * Describes a SQL instance selection that may carry a database-name wildcard filter. The factory
 * builds it from browse values, from stored values, or from an agent ObjectSelector whose first
 * display name contains '*' or '?'. StringContainsWildcardCharacters is that shared test, also
 * used by the factory.
 */
using System;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing;
using System.Text;

namespace TalviVel.UI.Shared.Business.Jobs.Include
{
	[Serializable]
	public class SqlInstanceBackupSelectionItem : AbstractSqlBackupSelectionItem
	{
		/// <summary>
		/// Set only by the browse/stored-value constructor, when it receives a non-empty filter.
		/// </summary>
		internal string DatabaseNameFilter { get; private set; }

		/// <summary>
		/// The agent check runs after the chained constructor has filled every field. It throws
		/// only when a filter is present and the agent lacks SQL wildcard support.
		/// </summary>
		internal SqlInstanceBackupSelectionItem(IAgent agent, string containerFilter, string displayName, string internalPath, string internalName)
			: this(containerFilter, displayName, internalPath, internalName)
		{
			if (!string.IsNullOrEmpty(containerFilter) && !agent.AgentFeatures.SupportsSQLDatabaseWildcardsSelection)
			{
				throw new BackupSelectionItemBusinessException(TalviVel.UI.Shared.Business.Jobs.Include.BackupSelectionItemBusinessException.ReasonType.AgentDoesNotSupportSQLWildcards);
			}
		}

		internal SqlInstanceBackupSelectionItem(string containerFilter, string displayName, string startLocation,
		string internalName)
		{
			Type = BackupSelectionObjectType.SqlInstance;

			ContainerFilter = containerFilter;
			SetDisplayContainer(displayName);
			DisplayName = displayName;
			InternalName = internalName;
			// With a filter, InternalName is rebuilt as the start location followed by "Database="
			// and the Base64 of the filter's UTF-8 bytes. For example, the filter "ab" gives
			// "...Database=YWI=".
			if (!string.IsNullOrEmpty(containerFilter))
			{
				var encoding = new UTF8Encoding();
				var data = encoding.GetBytes(containerFilter);
				InternalName = string.Format("{0}Database={1}",
					startLocation,
					Convert.ToBase64String(data));

				DatabaseNameFilter = containerFilter;
			}
			StartLocation = startLocation;
			Recursive = false;
		}

		internal SqlInstanceBackupSelectionItem(ObjectSelector objectSelector, JobSource source)
			: base(objectSelector, source)
		{
			DisplayName = DisplayContainer;
			Type = BackupSelectionObjectType.SqlInstance;
			// The first spec's name becomes the filter only when the source is not the 2005/2008
			// kind, the name is longer than one character and it contains a wildcard. For example,
			// "Sales*" from a 2012 source is kept, while "*" alone or any name from a 2005/2008
			// source yields an empty filter.
			if(source.DataSource != TalviVel.Shared.Constants.DataSourceType.MICROSOFT_SQL_SERVER_2005_2008_ODBC 
					&& objectSelector.specs[0].displayName.Length > 1 
					&& StringContainsWildcardCharacters(objectSelector.specs[0].displayName))
			{
				ContainerFilter = objectSelector.specs[0].displayName;
			}
			else
			{
				ContainerFilter = string.Empty;
			}
		}

		internal static bool StringContainsWildcardCharacters(string value)
		{
			return value.Contains("*") || value.Contains("?");
		}
	}
}
