/*
 * Builds an SQL WHERE fragment from a job name pattern, a set of last-backup statuses and a set of
 * plugins, which other code reads through the internal JobSearchSQLString property. Each filter
 * that is set adds one clause ending in And, and filters that are null or empty add nothing, so
 * with no filters the result is empty. The clauses use the aliases j and js, so the surrounding
 * query must bind both.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Jobs
{
	public class JobSearchCriteria
	{
		public string JobName {get; set;}
		
		public System.Collections.Generic.List<JobStatus.JobStatusResult> LastBackupStatuses {get; set;}
		
		public System.Collections.Generic.List<Plugins> Plugin { get; set; }

internal string JobSearchSQLString
{
    get
    {
        return this.getJobSearchSQLString();
    }
}


	private string getJobSearchSQLString()
{
	System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
	// A name made only of whitespace counts as unset. Quotes are doubled and * becomes the SQL %
	// wildcard, so back*up's gives j.Name Like 'back%up''s'.
	if (!string.IsNullOrEmpty(this.JobName) && this.JobName.Trim().Length > 0)
	{
		stringBuilder.Append("j.Name Like '" + this.JobName.Replace("'", "''").Replace("*", "%") + "'" + " And " + Environment.NewLine);
	}
	if (this.LastBackupStatuses != null && this.LastBackupStatuses.Count > 0)
	{
		int num = 0;
		stringBuilder.Append("(");
		// The statuses are OR-ed inside one parenthesised group, and num records whether a
		// separator is needed. For [OVERDUE, DEFERRED] the group is (dbo.IsJobMissedBackup(...) =
		// 1 OR js.IsDeferred = 1). Any other value compares js.Result with the enum name.
		this.LastBackupStatuses.ForEach(delegate(JobStatus.JobStatusResult s)
		{
			if (num > 0)
			{
				stringBuilder.Append(" OR ");
			}
			switch (s)
			{
			case JobStatus.JobStatusResult.OVERDUE:
				stringBuilder.Append("dbo.IsJobMissedBackup(j.JobID, j.AgentID, GETUTCDATE()) = 1");
				break;
			case JobStatus.JobStatusResult.DEFERRED:
				stringBuilder.Append("js.IsDeferred = 1");
				break;
			default:
				stringBuilder.Append("(js.Result = '" + s.ToString() + "')");
				break;
			}
			num++;
		});
		stringBuilder.Append(")" + " And " + Environment.NewLine);
	}
	if (this.Plugin != null && this.Plugin.Count > 0)
	{
		// NONE selects jobs that have no JobPlugin rows, and every other value goes into an IN
		// list. [NONE, X] yields (EXISTS (... IN ('X')) OR NOT EXISTS (...)), while [NONE] alone
		// yields only the NOT EXISTS test.
		bool none = this.Plugin.Exists((Plugins p) => p == Plugins.NONE);
		bool first = true;
		stringBuilder.Append("(");
		if ((none && this.Plugin.Count > 1) || (!none && this.Plugin.Count > 0))
		{
			stringBuilder.Append("EXISTS (SELECT * FROM JobPlugin WHERE j.JobId = JobPlugin.JobId AND j.AgentId = JobPlugin.AgentId AND Plugin IN (");
			this.Plugin.ForEach(delegate(Plugins p)
			{
				if (p != Plugins.NONE)
				{
					if (!first)
					{
						stringBuilder.Append(", ");
					}
					stringBuilder.Append("'" + p.ToString() + "'");
					first = false;
				}
			});
			stringBuilder.Append("))");
		}
		if (none)
		{
			if (this.Plugin.Count > 1)
			{
				stringBuilder.Append(" OR ");
			}
			stringBuilder.Append("NOT EXISTS (SELECT * FROM JobPlugin WHERE j.JobId = JobPlugin.JobId AND j.AgentId = JobPlugin.AgentId )");
		}
		stringBuilder.Append(")" + " And " + Environment.NewLine);
	}
	// Removes five characters from the connector that follows the last clause. The length check
	// skips this step when no clause was added.
	if (stringBuilder.Length > 5)
	{
		stringBuilder.Remove(stringBuilder.Length - 6, 5);
	}
	return stringBuilder.ToString();
}
	}

}
