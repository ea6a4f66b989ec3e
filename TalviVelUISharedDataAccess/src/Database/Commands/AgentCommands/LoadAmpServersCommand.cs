/*
 * Reads every row of the AmpServer table over a raw ADO.NET connection and turns each row into an
 * AMPServerDto built from the reader positioned on that row. The SQL text does not return the
 * stored IsActive flag as it is; it replaces it with a liveness check computed in the query
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Loads the AMP server list from the database.
    /// </summary>
    public class LoadAmpServersCommand : ILoadAmpServersCommand
    {
        #region Constructor

        /// <summary>
        /// Initializes the instance of LoadAmpServersCommand.
        /// </summary>
        /// <param name="databaseFactory">Database factory</param>
        public LoadAmpServersCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        #endregion

        /// <summary>
        /// Loads the AMP server list from the database
        /// </summary>
        /// <returns>List of AMP servers</returns>
        public List<AMPServerDto> Execute()
        {
            using (var connection = databaseFactory.GetDbConnection())
            {
                // The connection must be open before ExecuteReader is called on a command created
                // from it.
                connection.Open();
                // The command and reader are released by their own using blocks.
                using (var command = connection.CreateCommand())
                {
                    command.Connection = connection;
                    command.CommandText = GetAMPServersSQL;
                    command.CommandType = CommandType.Text;

                    using (var reader = command.ExecuteReader())
                    {
                        // With no rows the loop never runs, and an empty list, not null, is
                        // returned.
                        var ampServers = new List<AMPServerDto>();

                        while (reader.Read())
                        {
                            ampServers.Add(new AMPServerDto(reader));
                        }

                        return ampServers;
                    }
                }
            }
        }

        /// <summary>
        /// IsActive comes back as 1 only when the stored flag is 1 and LastUpdate is less than 60
        /// seconds behind the database's UTC clock. A server updated 45 seconds ago counts as
        /// active, and one updated 90 seconds ago does not. A null LastUpdate makes the comparison
        /// unknown, so that server falls to 0.
        /// </summary>
        internal const string GetAMPServersSQL =
@"
          SELECT 
            AmpId,
	          Name,
	          ExternalHostName,
	          ExternalIpAddress,
	          ExternalPort,
	          [Type],
            ConnectionCount,
	          LastUpdate,
	          InternalAddress,
            IsActive =
	         Case 
	          when ((IsActive = 1) and (DATEDIFF(SECOND, LastUpdate, GETUTCDATE()) < 60)) then Convert(bit, 1)
		        else convert(bit, 0)
	         End 
          FROM
            AmpServer";

        private IDatabaseFactory databaseFactory;
    }
}
