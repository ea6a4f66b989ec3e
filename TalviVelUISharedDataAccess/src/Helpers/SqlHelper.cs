/*
 * Reads typed values from a data reader column by name. Instead of throwing on DBNull, each method
 * returns a fixed default: an empty string, Guid.Empty, false, 0, MinValue, or null for the
 * nullable variants. AgentUpgradeEventDto fills its fields this way. Except for GetInt and
 * GetLong, the methods unbox directly, so the column's runtime type must match exactly. Each
 * method indexes the reader twice, once for the null check and once for the read.
 */
using System;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Helpers
{
    /// <summary>
    /// Static class for SQL datatype assistance.
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// Gets a string from an object reader.
        /// </summary>
        /// <remarks>
        /// This method converts DBNull to "" (empty string).
        /// </remarks>
        /// <param name="reader">The reader.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>The string in the DataReader column given</returns>
        public static string GetString(System.Data.IDataReader reader, string columnName)
        {
            if (reader[columnName] == DBNull.Value)
            {
                return "";
            }

            // A direct cast: a column that holds anything other than a string, such as a number,
            // throws InvalidCastException.
            return (string)reader[columnName];
        }

        /// <summary>
        /// Gets a guid from a specified column from a data reader.
        /// </summary>
        /// <remarks>
        /// This method converts DBNull to Guid.Empty.
        /// You should make sure that it is valid to use a blank guid.
        /// </remarks>
        /// <param name="reader">The reader.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>Guid from the column, otherwise Guid.Empty</returns>
        public static Guid GetGuid(System.Data.IDataReader reader, string columnName)
        {
            if (reader[columnName] == DBNull.Value)
            {
                return Guid.Empty;
            }

            // Only a uniqueidentifier column unboxes to Guid. A column holding the Guid as text
            // throws InvalidCastException.
            return (Guid)reader[columnName];
        }

        /// <summary>
        /// Gets a boolean from a specified column from a data reader.
        /// </summary>
        /// <remarks>
        /// This method converts DBNull to false.
        /// </remarks>
        /// <param name="reader">The reader.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>boolean from the column, if the column is null, false</returns>
        public static bool GetBoolean(System.Data.IDataReader reader, string columnName)
        {
            if (reader[columnName] == DBNull.Value)
            {
                return false;
            }

            // Needs a bit column. An integer column of 0 or 1 throws InvalidCastException rather
            // than converting.
            return (bool)reader[columnName];
        }
        /// <summary>
        /// Gets an int from a specified column from a data reader.
        /// </summary>
        /// <remarks>
        /// This method converts DBNull to 0.
        /// </remarks>
        /// <param name="reader">The reader.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>int from the column, if the column is null, 0</returns>
        public static int GetInt(System.Data.IDataReader reader, string columnName)
        {
            if (reader[columnName] == DBNull.Value)
            {
                return 0;
            }

            // Convert.ToInt32 accepts any numeric column or numeric text. A tinyint 5 and a bigint
            // 5 both give 5, but a bigint above Int32.MaxValue throws OverflowException.
            return Convert.ToInt32(reader[columnName]);
        }

        public static long GetLong(System.Data.IDataReader reader, string columnName)
        {
            if (reader[columnName] == DBNull.Value)
            {
                return 0;
            }

            // Same conversion rules as GetInt, widened to 64 bits, so any integer column fits.
            return Convert.ToInt64(reader[columnName]);
        }

        public static bool? GetNullableBoolean(System.Data.IDataReader reader, string columnName)
        {
            if (reader[columnName] == DBNull.Value)
            {
                return null;
            }

            // A boxed bool unboxes to bool? directly, so a bit column gives true or false and
            // DBNull gives null.
            return (bool?)reader[columnName];
        }

        public static DateTimeOffset? GetNullableDateTimeOffset(System.Data.IDataReader reader, string columnName)
        {
            if (reader[columnName] == DBNull.Value)
            {
                return null;
            }

            return (DateTimeOffset?)reader[columnName];
        }

        /// <summary>
        /// Overload for DataRow, used when rows come from a filled DataTable rather than a live
        /// reader.
        /// </summary>
        public static DateTimeOffset? GetNullableDateTimeOffset(System.Data.DataRow row, string columnName)
        {
            if (row[columnName] == DBNull.Value)
            {
                return null;
            }

            return (DateTimeOffset)row[columnName];
        }

        /// <summary>
        /// DBNull becomes DateTimeOffset.MinValue, so a caller cannot tell a null column from a
        /// stored minimum value.
        /// </summary>
        public static DateTimeOffset GetDateTimeOffset(System.Data.IDataReader reader, string columnName)
        {
            DateTimeOffset val = DateTimeOffset.MinValue;
            if (reader[columnName] != DBNull.Value)
            {
                val = (DateTimeOffset)reader[columnName];
            }

            return val;
        }

        /// <summary>
        /// As with the offset version, DBNull yields DateTime.MinValue rather than null.
        /// </summary>
        public static DateTime GetDateTime(System.Data.IDataReader reader, string columnName)
        {
            DateTime val = DateTime.MinValue;
            if (reader[columnName] != DBNull.Value)
            {
                val = (DateTime)reader[columnName];
            }

            return val;
        }

        /// <summary>
        /// Scans the field names one by one, ignoring case under the current culture. This lets
        /// callers test for a column that some queries omit before they index it by name.
        /// </summary>
        public static bool DoesColumnExists(System.Data.IDataReader reader, string columnName)
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.GetName(i).Equals(columnName, StringComparison.CurrentCultureIgnoreCase))
                    return true;
            }
            return false;
        }
    }
}
