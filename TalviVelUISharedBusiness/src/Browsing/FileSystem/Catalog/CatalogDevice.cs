/*
 * Represents a device entry in a backup catalog as a catalog folder that differs only in reporting
 * a device icon and node type. Its constructor checks, child loading and paging all come from
 * CatalogFolder.
 */
using System;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog
{
    class CatalogDevice : CatalogFolder
    {
        /// <summary>
        /// Every argument passes straight to CatalogFolder, so a zero safesetId, a negative size or
        /// a null jobReference fails there.
        /// </summary>
        public CatalogDevice(string id, string internalName, string displayName, string internalPath, string displayPath,
            uint safesetId, DateTime? modificationTime, long size, JobReference jobReference, IAgentInternal agent, IContainerNode parent) :
            base(id, internalName, displayName,
            internalPath, displayPath, safesetId, modificationTime, size, jobReference, agent, parent) { }

        public override IconType IconType
        {
            get
            {
                return IconType.Device;
            }
        }

        public override NodeType NodeType
        {
            get { return NodeType.Device; }
        }
    }
}
