/*
 * Wraps a LINQ to SQL DataContext in a disposable object. Reads go through queryable tables, and
 * changes go through separate ITable instances.
 */
using System;
using System.Data.Linq;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Linq
{
    public interface IDataContextAccess : IDisposable
    {
        IQueryable<T> GetTable<T>() where T : class;
        DataContext DataContext { get; }
        ITable GetTableForModification<T>() where T : class;
    }
}
