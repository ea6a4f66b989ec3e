/*
 * Describes a log file by date, name, path and size, given both as a FileSize and as a display
 * string. It hands out a line reader or a page reader for the file's contents.
 */
using System;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Log.Reader;

namespace TalviVel.UI.Shared.Business.Log
{
    public interface ILogFile
    {
        DateTime Date { get; }
        string DisplaySize { get; }
        string Name { get; }
        string Path { get; }
        FileSize Size { get; }

        ILogFileLineReader GetLineReader();
        ILogFilePageReader GetPageReader();
    }
}
