using System;
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.UserCommands
{
    /// <summary>
    /// Keeps, for each user of the company, only the newest password hashes the company's history
    /// length asks for.
    /// </summary>
    public class DeleteUnusedPasswordHistoryCommand : IDeleteUnusedPasswordHistoryCommand
    {
        internal const string DeleteUnusedPasswordHistorySql = @"
            WITH History AS
                (SELECT ROW_NUMBER() OVER (PARTITION BY UserID ORDER BY PasswordSetDate DESC) AS RowNumber
                    FROM [UserPasswordHistory]
                    WHERE UserID IN (SELECT UserID FROM [User] WHERE CompanyID = @CompanyId))
            DELETE FROM History WHERE RowNumber > @MaxPasswordsInHistory";

        private readonly IDatabaseFactory databaseFactory;

        public DeleteUnusedPasswordHistoryCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(Guid companyId, int maxPasswordsInHistory)
        {
            using (var connection = this.databaseFactory.GetDbConnection())
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = DeleteUnusedPasswordHistorySql;
                    command.CommandType = CommandType.Text;
                    command.Parameters.Add(new SqlParameter("@CompanyId", companyId));
                    command.Parameters.Add(new SqlParameter("@MaxPasswordsInHistory", maxPasswordsInHistory));
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
