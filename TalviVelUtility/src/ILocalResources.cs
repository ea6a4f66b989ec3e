/*
 * Looks up a string for a resource id with optional arguments; disposable.
 */
using System;

namespace TalviVel.Utility
{
    public interface ILocalResources : IDisposable
    {
        string GetString(string resourceId, params object[] args);
    }
}
