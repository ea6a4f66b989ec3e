/*
 * Pairs an agent id and a job type name with its data sources XML. The single constructor sets all
 * three fields, and there is no parameterless constructor.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class JobTypeDto
    {
        public Guid AgentId;
        public string Name;
        public string DataSourcesXml;
        public JobTypeDto(Guid agentId, string name, string dataSources)
        {
            AgentId = agentId;
            Name = name;
            DataSourcesXml = dataSources;
        }
    }
}
