/*
 * Describes a file found in a backup catalog by extending the File node with the safeset it came
 * from, its recorded modification time and its size. All three are fixed at construction and
 * exposed read-only. A file takes no job reference and loads no children of its own.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    class CatalogFile : File, ICatalogNode, INode
    {
        private uint safesetId;
        private DateTime? modificationTime;
        private FileSize size;

        public CatalogFile(string id, string internalName, string displayName, string internalPath, string displayPath, uint safesetId,
            DateTime? modificationTime, long size, IAgentInternal agent, IContainerNode parent) : base(id, internalName, displayName, internalPath, displayPath, agent, parent)
        {
            // A zero safeset id is rejected, so every constructed file names a non-zero safeset.
            // The catalog node factory passes entry.safesetId here unchanged, so a zero in an
            // entry fails node creation.
            if (safesetId == 0)
                throw new ArgumentOutOfRangeException("safesetId", "Cannot be zero.");

            if (size < 0)
                throw new ArgumentOutOfRangeException("size", "Cannot be negative.");

            this.safesetId = safesetId;
            this.modificationTime = modificationTime;
            this.size = new FileSize(size);
        }

        public uint SafesetId
        {
            get { return safesetId; }
        }

        public FileSize Size
        {
            get { return size; }
        }

        public DateTime? ModificationTime
        {
            get { return modificationTime; }
        }
    }
}
