using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.HyperV.Catalog
{
    /// <summary>
    /// This is a data structure that describes a catalog HyperVs VM folder.
    /// </summary>
    [Serializable]
    internal class CatalogHyperVVM : ICatalogNode
    {
        #region ICatalogNode Members
        /// <summary>
        /// A placeholder VM node. Every member returns an empty or fixed value: empty strings, null
        /// parent and tree, safeset 0, size 0.
        /// </summary>
        public CatalogHyperVVM()
            : base()
        {
        }

        public string Id
        {
            get { return string.Empty; }
        }

        public string InternalName
        {
            get { return string.Empty; }
        }

        public string DisplayName
        {
            get { return string.Empty; }
        }

        public string InternalPath
        {
            get { return string.Empty; }
        }

        public string DisplayPath
        {
            get { return string.Empty; }
        }

        public string TipText
        {
            get { return string.Empty; }
        }

        public IContainerNode Parent
        {
            get { return null; }
        }

        public bool PartiallySelected
        {
            get { return false; }
        }

        public bool ImplicitlySelected
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the icon type representing the VM
        /// </summary>
        public IconType IconType
        {
            get { return IconType.VM; }
        }

        public INode this[string id]
        {
            get { return null; }
        }

        public IBrowseTree Tree
        {
            get { return null; }
            // Assignments to Tree are ignored, so Tree always reads null.
            set {}
        }

        /// <summary>
        /// This returns our node type. This is important for performing operations
        /// at the node type level.
        /// </summary>
        public NodeType NodeType
        {
            get { return NodeType.VM; }
        }

        public bool NeedsTranslation
        {
            get { return false; }
        }

        /// <summary>
        /// The safeset id for this VM node (root node)
        /// </summary>
        public uint SafesetId
        {
            get { return 0; }
        }

        /// <summary>
        /// The size of this HV VM
        /// </summary>
        public TalviVel.UI.Shared.Business.Common.FileSize Size
        {
            get { return new TalviVel.UI.Shared.Business.Common.FileSize(0); }
        }

        public DateTime? ModificationTime
        {
            get { return null; }
        }
        #endregion // ICatalogNode Members
    }
}
