using System;
using System.Collections.Generic;

using TalviVel.UI.Shared.Business.Agents;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.Business.Jobs
{
	internal class DataSource
	{
		public bool IsBrowseable;
		public DataSourceType dataSourceType;
	}

	public class JobTypeInfo
	{

	private List<DataSource> dataSources;

    // Properties - P
    internal JobType Type
    {
        get;
        set;
    }

    // Properties - P
    internal List<DataSource> DataSources
    {
        get
        {
            if (dataSources == null)
            {
                dataSources = new List<DataSource>();
            }
            return dataSources;
        }
        set
        {
            dataSources = value;
        }
    }
}
}
