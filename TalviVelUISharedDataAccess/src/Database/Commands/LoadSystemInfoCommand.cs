/*
 * Reads one Agent row by its ID and turns it into a SystemInfo object. Execute runs the fixed
 * SELECT on a newly opened connection and hands the first row, if any, to the static mapper. The
 * mapper casts each column to its field type and converts the mode and architecture text into enum
 * values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    internal class LoadSystemInfoCommand : ILoadSystemInfoCommand
    {
        private IDatabaseFactory databaseFactory;
        
        public LoadSystemInfoCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            
            this.databaseFactory = databaseFactory;
        }


        /// <summary>
        /// The mapper asks for these columns with different capitalization, such as MajorVersion
        /// for majorVersion, so it relies on the reader matching column names without regard to
        /// case.
        /// </summary>
        internal const string LOAD_SYSTEM_INFO_SQL = @"
            SELECT 
              majorVersion, 
              minorVersion,
              patchVersion,
              agentVersion,
              buildDate,
              fqdn,
              ipAddress,
              SingleJobOnly,
              AgentMode,
              osMajorVersion,
              osMinorVersion,
              osType,
              osVersion,
              processID,
              runningAsSystem,
              architecture,
              systemName,
              [type],
              [user]
            FROM 
              Agent 
            WHERE 
              AgentId = @AgentId
        ";


        /// <summary>
        /// Returns null when no Agent row has the given ID. When several rows match, only the first
        /// one read is mapped.
        /// </summary>
        public SystemInfo Execute(Guid agentId)
        {
            using (var connection = this.databaseFactory.GetDbConnection())
            {
                connection.Open();
                
                var command = connection.CreateCommand();
                command.CommandText = LOAD_SYSTEM_INFO_SQL;
                command.CommandType = CommandType.Text;
                command.Parameters.Add(new SqlParameter("@AgentId", agentId));

                var dataReader = command.ExecuteReader();
                if (dataReader.Read())
                {
                    return CreateSystemInfoFromDataReader(dataReader);
                }
                
                return null;
            }
        }

        /// <summary>
        /// Every column is read with a direct unboxing cast, so the stored type must match exactly:
        /// smallint for the version numbers and int for ProcessId. A DBNull or a differently typed
        /// value throws InvalidCastException.
        /// </summary>
        internal static SystemInfo CreateSystemInfoFromDataReader(IDataReader dataReader)
        {
            var systemInfo = new SystemInfo();
            systemInfo.agentMajorVersion = (short)dataReader["MajorVersion"];
            systemInfo.agentMinorVersion = (short)dataReader["MinorVersion"];
            systemInfo.agentPatchVersion = (short)dataReader["PatchVersion"];
            systemInfo.agentVersion = (string)dataReader["AgentVersion"];
            systemInfo.buildDate = (string)dataReader["BuildDate"];
            systemInfo.fqdn = (string)dataReader["Fqdn"];
            systemInfo.ipAddress = (string)dataReader["IpAddress"];
            // A true SingleJobOnly flag becomes a MaximumJobCount of 1, and false leaves it null.
            var singleJobOnly = (bool)dataReader["SingleJobOnly"];
            if (singleJobOnly)
            {
                systemInfo.MaximumJobCount = 1;
            }
            else
            {
                systemInfo.MaximumJobCount = null;
            }
            // Enum.Parse matches the stored text against the AgentManagementModes names
            // case-sensitively. It throws ArgumentException for text that is neither a member name
            // nor a number.
            systemInfo.OperatingMode =
                (AgentManagementModes)Enum.Parse(typeof(AgentManagementModes), (string) dataReader["AgentMode"]);
            systemInfo.osMajorVersion = (short)dataReader["OsMajorVersion"];
            systemInfo.osMinorVersion = (short)dataReader["OsMinorVersion"];
            systemInfo.osType = (string)dataReader["OsType"];
            systemInfo.osVersion = (string)dataReader["OsVersion"];
            systemInfo.pid = (int)dataReader["ProcessId"];
            systemInfo.runningAsSystem = (bool)dataReader["RunningAsSystem"];
            // Same parsing rule as the agent mode, here against the SystemArchitectures names.
            systemInfo.SystemArchitecture =
                (SystemArchitectures)
                Enum.Parse(typeof (SystemArchitectures), (string) dataReader["Architecture"]);
            systemInfo.systemName = (string)dataReader["SystemName"];
            systemInfo.type = (string)dataReader["Type"];
            systemInfo.user = (string)dataReader["User"];
               
            return systemInfo;
        }
    }
}
