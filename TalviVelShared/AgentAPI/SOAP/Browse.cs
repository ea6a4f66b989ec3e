namespace TalviVel.Shared.AgentAPI.SOAP
{
    using System;
    using System.Xml.Serialization;
    using TalviVel.Shared.Constants;

    [Serializable]
    public partial class ObjectBrowseInfo
    {
        public string jobId;
        public string loadType;
        public uint page;
        public uint pageSize;
        public bool search;
        public string sortKey;
        public bool sortDescending;
        public ObjectSelector[] filters;
        public Credentials credentials;
        public RestoreBrowseType RestoreBrowseOption;
        public string VSphereJobRestoreMode;
    }

    [Serializable]
    public partial class ObjectSelector
    {
        public string startLocation;
        public ObjectSpec[] displayLocation;
        public string separator;
        public ObjectSpec[] containerSpecs;
        public ObjectSpec[] specs;
        public bool recursive;
        public DateFilter[] dateFilters;
        public ObjectReturnType ReturnType;
    }

    [Serializable]
    public partial class ObjectSpec
    {
        public string type;
        public string name;
        public string displayName;
        public bool localize;
        public Pair[] alternates;

        public ObjectSpec()
        {
        }

        public ObjectSpec(ObjectType type, string name)
        {
            this.type = type.ToString();
            this.name = name;
        }

        /// <summary>
        /// The object type, parsed from <see cref="type"/>.
        /// </summary>
        [XmlIgnore]
        public ObjectType Type
        {
            get { return (ObjectType)Enum.Parse(typeof(ObjectType), this.type); }
        }
    }

    [Serializable]
    public partial class DateFilter
    {
        public string from;
        public string to;
    }

    [Serializable]
    public partial class BrowsePosition
    {
        public bool more;
        public string separator;
    }

    [Serializable]
    public partial class ObjectEntryInfo
    {
        public ObjectSpec spec;
        public string type;
        public bool browseable;
        public bool selectable;
    }

    [Serializable]
    public partial class SafesetEntryInfo
    {
        public ObjectSpec spec;
        public ObjectSpec[] locationParts;
        public string type;
        public uint safesetId;
        public string JobId;
        public string date;
        public string BackupDate;
        public string FilePath;
        public long size;
        public bool Browseable;
        public bool Selectable;
        public bool SafesetEncrypted;
        public NamedList[] customInfo;
    }

    [Serializable]
    public partial class SafesetInfo
    {
        public uint id;
        public DateTime backupTime;
        public bool encrypted;
        public string status;
    }

    [Serializable]
    public partial class catalogSearchRequest
    {
        public string[] filenamePatterns;
        public DateFilter safesetDate;
    }

    [Serializable]
    public partial class DataSourceLiveObject
    {
        public string id;
        public string name;
        public string type;
        public bool localizeName;
        public Pair[] attributes;
        public NamedList[] customListFields;
    }

    [Serializable]
    public partial class LiveFeaturesRequest
    {
        public string[] features;
    }

    [Serializable]
    public partial class LiveFeatures
    {
        public NamedList[] namedProperties;
    }

    [Serializable]
    public partial class Dataset
    {
        public DatasetSummary info;
        public DatasetSelections include;
        public DatasetSelections exclude;
    }

    [Serializable]
    public partial class DatasetSummary
    {
        public string id;
        public string name;
        public string description;
        public string lastUpdated;
        public bool localizeName;
        public bool userDefined;
        public bool visible;
        public bool deleted;
        public bool @readonly;
    }

    [Serializable]
    public partial class DatasetSelections
    {
        public string selectionMode;
        public DatasetFolder[] folders;
        public ObjectSelector[] standardSelections;
        public ObjectSpec[] extensions;

        /// <summary>
        /// The selection mode, kept in <see cref="selectionMode"/>.
        /// </summary>
        [XmlIgnore]
        public DatasetSelectionMode SelectionMode
        {
            get { return (DatasetSelectionMode)Enum.Parse(typeof(DatasetSelectionMode), this.selectionMode); }
            set { this.selectionMode = value.ToString(); }
        }
    }

    [Serializable]
    public partial class DatasetFolder
    {
        public string location;

        public DatasetFolder()
        {
        }

        public DatasetFolder(string location)
        {
            this.location = location;
        }
    }

    [Serializable]
    public partial class BrowseObjectsResponse
    {
        public Result Result;
        public ObjectEntryInfo[] Entries;
        public BrowsePosition BrowsePosition;
    }

    [Serializable]
    public partial class BrowseSafesetCatalogResponse
    {
        public Result Result;
        public SafesetEntryInfo[] Entries;
        public BrowsePosition BrowsePosition;
    }
}
