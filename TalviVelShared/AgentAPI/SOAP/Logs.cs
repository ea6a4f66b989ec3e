namespace TalviVel.Shared.AgentAPI.SOAP
{
    using System;
    using TalviVel.Shared.Constants;

    [Serializable]
    public partial class FileInfo
    {
        public string name;
        public string date;
        public int size;
    }

    [Serializable]
    public partial class LogBrowseInfo
    {
        public BrowseLoadType LoadType;
        public LogInfoLevel FilterLevel;
        public uint page;
        public uint pageSize;
        public string searchText;
    }

    [Serializable]
    public partial class LogPage
    {
        public string text;
        public uint current;
        public int estimate;
        public bool more;
    }

    [Serializable]
    public partial class FilteredLogBrowseInfo
    {
        public string type;
        public string loadType;
        public uint page;
        public uint pageSize;
        public uint before;
        public uint after;
    }

    [Serializable]
    public partial class FilteredLogPage
    {
        public LogLine[] lines;
        public string format;
        public uint current;
        public int estimate;
        public bool more;
    }

    [Serializable]
    public partial class LogLine
    {
        public string text;
    }
}
