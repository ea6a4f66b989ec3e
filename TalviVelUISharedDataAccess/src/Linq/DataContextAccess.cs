/*
 * Wraps one LINQ to SQL data context of type T built from a connection string. It hands out read
 * queries and modifiable tables from that context and disposes the context when it is itself
 * disposed.
 */
using System.Data.Linq;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
    class DataContextAccess<T> : IDataContextAccess
        where T : DataContext, new()
    {
        private readonly T dataContext;

        public DataContextAccess(string connectionString)
        {
            // Created by reflection because the new() constraint only allows a parameterless
            // constructor; T must also have a public constructor taking the connection string, or
            // this throws.
            dataContext = (T)System.Activator.CreateInstance(typeof(T), connectionString);
        }

        public IQueryable<Table> GetTable<Table>() where Table : class
        {
            return (IQueryable<Table>)dataContext.GetTable(typeof(Table));
        }

        public DataContext DataContext
        {
            get { return dataContext; }
        }

        /// <summary>
        /// Returns the untyped table so callers can insert, attach or delete rows through the same
        /// context.
        /// </summary>
        public ITable GetTableForModification<Table>() where Table : class
        {
            return dataContext.GetTable(typeof(Table));
        }

        public void Dispose()
        {
            dataContext.Dispose();
        }
    }
}
