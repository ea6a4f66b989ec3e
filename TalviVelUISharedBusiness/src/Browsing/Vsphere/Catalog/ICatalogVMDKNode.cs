/*
 * A catalog node for a VMDK entry that also carries its parent's display name.
 */
using System;
namespace TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog
{
    public interface ICatalogVMDKNode : ICatalogNode
    {
        String ParentDisplayName { get; }
    }
}
