using System;
using System.Collections.Generic;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.SQL
{
    /// <summary>
    /// This represents the equivalent of a node in the SQL Server instance subtree.
    /// The purpose of this class is to encapsulate the node's properties and behavior.
    /// </summary>
    [Serializable]
    internal partial class SQLInstance : AbstractNode, ISQLInstance
    {
        #region Constants
        /// <summary>
        /// Name SQL Server uses for the default instance when reached through VSS; AsVdiSqlInstance
        /// swaps it for the VDI name below.
        /// </summary>
        public static readonly string SqlServerVssDefaultInstanceName = "MSSQLSERVER";
        /// <summary>
        /// Name the default instance takes when reached through VDI.
        /// </summary>
        public static readonly string SqlServerVdiDefaultInstanceName = "$DEF$";
        #endregion // Constants

        #region Data Members
        /// <summary>
        /// Kept in step with the child nodes by UnselectAll, which clears this flag and every
        /// selectable child's flag.
        /// </summary>
        protected bool selected;
        protected bool opened;
        protected bool loaded;
        /// <summary>
        /// Replaced with a fresh list, not cleared, when Open sees changed credentials, so a caller
        /// holding the old list keeps the old nodes.
        /// </summary>
        protected List<INode> children;
        /// <summary>
        /// Credentials from the last Open; null until the first Open, which makes that first call
        /// always reload the children.
        /// </summary>
        Credentials credentials;
        /// <summary>
        /// Picks which internal name InternalName returns, and whether Id and InternalPath get the
        /// SqlServer2012 fallback.
        /// </summary>
        protected DataSourceType dataType;
        string vdiInternalName;
        string vssInternalName;
        private bool needsTranslation;
        #endregion // Data Members

        #region Constructors
        public SQLInstance(
            string id,
            string internalName,
            string displayName,
            string internalPath,
            string displayPath,
            IAgentInternal agent,
            IContainerNode parent)
            : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            this.selected = false;
            this.opened = false;
            this.loaded = false;
            this.children = new List<INode>();
            // New instances start as VDI; callers or subclasses change DataType to switch to VSS
            // or SqlServer2012 behavior.
            this.dataType = DataSourceType.SqlServerVdi;
            this.needsTranslation = false;
        }
        #endregion // Constructors

        /// <summary>
        /// Convert a VSS SqlInstance to a VDI SqlInstance.
        /// </summary>
        /// <remarks>
        /// The releveant differences between the VDI and VSS instances are:
        /// (1) The usual SQL Server default instance name (\"MSSQLSERVER\") in the display name
        ///     is replaced by the VDI default instance name (\"$DEF$\").
        /// (2) The DataType is DataSourceType.SqlServerVdi.
        /// If this object is already a VDI instance, it is returned as is.
        /// </remarks>
        public SQLInstance AsVdiSqlInstance()
        {
            if (this.DataType == DataSourceType.SqlServerVdi)
                return this;

            // Only a VSS instance with no VDI name gets here; null tells the caller there is no
            // VDI form.
            if (String.IsNullOrEmpty(this.vdiInternalName))
                return null; // This SQL server does not support VDI

            // The new id is the VDI internal name with no prefix, e.g. a VDI name "X" gives the id
            // "X".
            string id = SQLNodeFactory.CreateNodeId("", "\\", this.vdiInternalName);
            // Only the copy gets the VDI default name; this instance keeps its own display name.
            string vdiDisplayName = this.displayName;
            if (vdiDisplayName == SqlServerVssDefaultInstanceName)
                vdiDisplayName = SqlServerVdiDefaultInstanceName;

            // The copy is built with internal name "*" and no VDI name, so its InternalName
            // returns "*". It starts with no children and is not loaded.
            return new SQLInstance(
                id,
                "*",
                vdiDisplayName,
                id,
                vdiDisplayName,
                this.agent,
                this.parent);
        }

        #region ISQLInstance Members
        /// <summary>
        /// The children of this node.
        /// </summary>
        public IEnumerable<INode> Children
        {
            get { return this.children; }
        }

        /// <summary>
        /// Represents whether this node has been opened or not.
        /// </summary>
        public bool Opened
        {
            get { return this.opened; }
        }

        /// <summary>
        /// True when the instance is selected; false otherwise.
        /// </summary>
        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                // The previous value is kept before UnselectAll clears this.selected, so the event
                // is raised only when the value actually changes. Children are cleared either way.
                bool wasSelected = this.selected;
                this.UnselectAll();
                this.selected = value;
                if (wasSelected != value)
                {
                    this.NotifyPropertyChanged("Selected");
                }
            }
        }

        /// <summary>
        /// Returns icon type for this node
        /// </summary>
        public override IconType IconType
        {
            get { return IconType.SqlInstance; }
        }

        /// <summary>
        /// Returns enumeration node type for this node
        /// </summary>
        public override NodeType NodeType
        {
            get { return NodeType.SqlInstance; }
        }

        /// <summary>
        /// Resets the Selected flags of all descendants.
        /// </summary>
        public void UnselectAll()
        {
            this.selected = false;
            foreach (INode n in this.children)
            {
                ISelectableNode s = n as ISelectableNode;
                if (s != null)
                    s.Selected = false;
            }
        }

        /// <summary>
        /// Mutator to add a child node to the database. Used by real tree
        /// to add incrementally to nodes. Internal only.
        /// </summary>
        /// <param name="node">The node to add.</param>
        internal void AddChildNode(INode node)
        {
            this.children.Add(node);
        }

        /// <summary>
        /// Loads children only on the first Open, or after the credentials change. Repeat calls
        /// with the same credentials only set Opened.
        /// </summary>
        public void Open(Credentials credentials)
        {
            // if the credentials have changed, we have to throw away the child nodes
            this.checkIfCredentialsChanged(this.credentials, credentials);
            // Stored before loading because GetChildNodes reads this.credentials.
            this.credentials = credentials;

            if (!this.loaded)
            {
                IEnumerable<INode> childNodes = this.GetChildNodes();
                // Children are added after the reset done by checkIfCredentialsChanged, so nodes
                // loaded under the old credentials are gone.
                this.children.AddRange(childNodes);
                this.loaded = true;
                // Subscribers are told about every newly loaded child in one change event, and
                // only when a load happened.
                this.NotifyAboutOpen(childNodes);
            }

            this.opened = true;
        }

        /// <summary>
        /// The first Open, when the old value is null, always counts as a change. newCredentials is
        /// dereferenced, so a null argument here throws once old credentials exist.
        /// </summary>
        private void checkIfCredentialsChanged(Credentials originalCredentials, Credentials newCredentials)
        {
            // if they are not the same, we need to replace the child node list
            // one or more are null
            if (originalCredentials == null ||
                originalCredentials.Consumer != newCredentials.Consumer ||
                originalCredentials.Username != newCredentials.Username ||
                originalCredentials.Password != newCredentials.Password ||
                originalCredentials.Domain != newCredentials.Domain)
            {
                this.children = new List<INode>();
                this.loaded = false;
            }
        }

        /// <summary>
        /// Returns a collection of the child nodes.
        /// </summary>
        protected virtual IEnumerable<INode> GetChildNodes()
        {
            // Requires Tree to be an IObjectBrowseTree; any other tree type makes the cast throw.
            return ((IObjectBrowseTree)this.Tree).GetChildNodes(this.Id, this.credentials);
        }

        private void NotifyAboutOpen(IEnumerable<INode> childNodes)
        {
            // No Tree means nobody to notify, so the load stays silent.
            if (this.Tree != null)
            {
                BrowseTreeEventArgs args = new BrowseTreeEventArgs();
                foreach (INode node in childNodes)
                {
                    args.IncludeAddedNode(node);
                }
                this.Tree.NotifyOnChanged(this, args);
            }
        }

        /// <summary>
        /// Closes this node but keeps the children.
        /// </summary>
        public void Close()
        {
            this.opened = false;
        }

        /// <summary>
        /// Jam some extra info into the InternalPath
        /// </summary>
        public override string InternalPath
        {
            get
            {
                // SqlServer2012 instances with no stored path fall back to the internal name plus
                // a backslash, e.g. "INST" gives "INST\".
                if (this.dataType == DataSourceType.SqlServer2012)
                {
                    if (!String.IsNullOrEmpty(this.internalPath))
                        return this.internalPath;

                    return this.InternalName + @"\";
                }
                return internalPath;
            }
        }

        /// <summary>
        /// Return internal name according to the DataType
        /// </summary>
        public override string InternalName
        {
            get
            {
                if (this.dataType == DataSourceType.SqlServerVdi)
                {
                    // Falls back to the constructor's internal name when no VDI name has been set.
                    if (String.IsNullOrEmpty(this.vdiInternalName))
                        return this.internalName;

                    return this.vdiInternalName;
                }
                else
                {
                    // Any non-VDI type, SqlServer2012 included, returns the VSS name, which stays
                    // null until VSSInternalName is set.
                    return this.vssInternalName;
                }
            }
        }

        /// <summary>
        /// Jam some extra info into the Id
        /// </summary>
        public override string Id
        {
            get
            {
                // Same fallback as InternalPath: an empty id on a SqlServer2012 instance becomes
                // InternalName plus a backslash.
                if (this.dataType == DataSourceType.SqlServer2012)
                {
                    if (!String.IsNullOrEmpty(this.id))
                        return this.id;

                    return this.InternalName + @"\";
                }
                return id;
            }
        }

        /// <summary>
        /// Allow client to override the DataType associated with this SqlInstance
        /// </summary>
        public DataSourceType DataType
        {
            get { return this.dataType; }
            set { this.dataType = value; }
        }

        /// <summary>
        /// Write-only; it is read back only through InternalName while DataType is not
        /// SqlServerVdi.
        /// </summary>
        public string VSSInternalName
        {
            set { this.vssInternalName = value; }
        }

        public string VDIInternalName
        {
            get { return this.vdiInternalName; }
            set { this.vdiInternalName = value; }
        }

        /// <summary>
        /// Return true is client side translation is required
        /// This can be set from outside the assembly
        /// </summary>
        public override bool NeedsTranslation
        {
            get { return this.needsTranslation; }
            set { this.needsTranslation = value; }
        }
        #endregion // ISQLInstance Members
    }
}
