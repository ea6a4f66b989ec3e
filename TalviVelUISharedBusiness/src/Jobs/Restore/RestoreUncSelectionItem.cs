/*
 * Represents a single backed-up file chosen for restore by folder and file name, rather than by
 * browsing a catalog tree. A private placeholder catalog node stands in for the base class's node.
 * ToSoapObject turns the item into a non-recursive selector for that one file. Equals treats two
 * items as the same when their location, safeset, size, modification time and selection type all
 * match.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Backup;
using System;
using System.IO;

namespace TalviVel.UI.Shared.Business.Jobs.Restore {
    public class RestoreUncSelectionItem : RestoreSelectionItem {
        public RestoreUncSelectionItem(SelectionItemType selectionType)
            : base(new UncCatalogNode(), false, selectionType) {
        }
        public string Folder { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// The folder is shown as the container and the file name as the item.
        /// </summary>
        public override string DisplayContainer {
            get { return this.Folder; }
        }

        public override string DisplayItem {
            get { return this.FileName; }
        }

        /// <summary>
        /// Starts at Folder, does not recurse, and carries one FILE spec naming FileName, so
        /// exactly that file is selected.
        /// </summary>
        internal override ObjectSelector ToSoapObject() {
            ObjectSelector objectSelector = new ObjectSelector();
            objectSelector.startLocation = this.Folder;
            objectSelector.recursive = false;
            objectSelector.specs = new ObjectSpec[] { new ObjectSpec(TalviVel.Shared.Constants.ObjectType.FILE, this.FileName) };
            return objectSelector;
        }

        /// <summary>
        /// Returns false for any item that is not a RestoreUncSelectionItem, including null.
        /// Strings are compared by value with ==.
        /// </summary>
        public override bool Equals(RestoreSelectionItem other) {
            RestoreUncSelectionItem uncSelectionItem = other as RestoreUncSelectionItem;
            if (uncSelectionItem == null) {
                return false;
            }

            if (this.Folder == uncSelectionItem.Folder &&
                this.FileName == uncSelectionItem.FileName &&
                this.ModifiedTime == uncSelectionItem.ModifiedTime &&
                this.SafesetId == uncSelectionItem.SafesetId &&
                this.Size == uncSelectionItem.Size &&
                this.SelectionType == uncSelectionItem.SelectionType) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Minimal ICatalogNode whose properties simply store what is assigned. It has no children,
        /// because the indexer always returns null, and it always reports itself as a file.
        /// </summary>
        private class UncCatalogNode : ICatalogNode {
            public uint SafesetId { get; set; }

            public FileSize Size { get; set; }

            public DateTime? ModificationTime { get; set; }

            public string Id { get; set; }

            public string InternalName { get; set; }

            public string DisplayName { get; set; }

            public string InternalPath { get; set; }

            public string DisplayPath { get; set; }

            public string TipText { get; set; }

            public IContainerNode Parent { get; set; }

            public bool PartiallySelected { get; set; }

            public bool ImplicitlySelected { get; set; }

            public IconType IconType { get; set; }

            public INode this[string id] {
                get { return null; }
            }

            public IBrowseTree Tree { get; set; }

            public NodeType NodeType {
                get { return NodeType.File; }
            }

            public bool NeedsTranslation { get; set; }
        }
    }
}
