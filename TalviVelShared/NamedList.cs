namespace TalviVel.Shared
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A named list of values the agent attaches to an entry.
    /// </summary>
    [Serializable]
    public class NamedList
    {
        public string field;
        public string[] values;
    }

    /// <summary>
    /// Named lists looked up by name; a name that is not there gives null.
    /// </summary>
    public class NamedLists
    {
        private readonly Dictionary<string, NamedList> lists = new Dictionary<string, NamedList>();

        public NamedLists(NamedList[] namedLists)
        {
            if (namedLists != null)
            {
                foreach (NamedList namedList in namedLists)
                {
                    this.lists[namedList.field] = namedList;
                }
            }
        }

        public NamedList this[string field]
        {
            get
            {
                NamedList namedList;
                return this.lists.TryGetValue(field, out namedList) ? namedList : null;
            }
        }
    }

    /// <summary>
    /// Reads the custom information of an entry.
    /// </summary>
    public class CustomInfo
    {
        public CustomInfo(NamedList[] customInfo)
        {
            this.NamedLists = new NamedLists(customInfo);
        }

        public NamedLists NamedLists { get; private set; }
    }
}
