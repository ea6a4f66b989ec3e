using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CommandExtensionMethods
{
    /// <summary>
    /// Helper class to support binding to custom SQL types (e.g., via TVP's).
    /// </summary>
    public static class SqlCustomTypeHelpers
    {
        /// <summary>
        /// Conver an IEnumerable of Guids into a SqlParameter for SQL TVP binding.
        /// </summary>
        /// <param name="guids">Guids to convert.</param>
        /// <param name="columnName">The column name.</param>
        /// <returns>A SQLParameter object.</returns>
        public static SqlParameter ConvertGuidsToDataTable(this IEnumerable<Guid> guids, string columnName)
        {
            // The single column must match the shape of the dbo.GuidList table type the parameter
            // is bound to.
            var table = new DataTable();

            table.Columns.Add(new DataColumn("Id", typeof(System.Guid)));

            // A null sequence yields an empty table rather than an error, so the parameter is
            // still sent with zero rows.
            if (guids != null)
            {
                foreach (var guid in guids)
                {
                    table.Rows.Add(guid);
                }
            }

            // Structured plus TypeName is what makes SqlClient send this as a table-valued
            // parameter; columnName is used as the parameter name, not a column name.
            return new SqlParameter(columnName, table) { SqlDbType = SqlDbType.Structured, TypeName = "dbo.GuidList" };
        }
 
  }
}
