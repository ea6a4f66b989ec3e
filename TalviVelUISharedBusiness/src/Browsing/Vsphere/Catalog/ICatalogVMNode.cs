using System;
using System.Collections.ObjectModel;
using TalviVel.UI.Shared.Business.Jobs;

namespace TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog
{
    /// <summary>
    /// LoadVMDKs needs the job reference to read disks from that job's catalog.
    /// </summary>
    public interface ICatalogVMNode : ICatalogNode
    {
        String Host { get; }
        ReadOnlyCollection<String> Datastores { get; }
        ReadOnlyCollection<INode> LoadVMDKs(JobReference jobReferrence);
        RecoveryApplianceType RecoveryApplianceType { get; }
        string VMOSTypeString { get; }
    }

    /// <summary>
    /// Unknown comes first, so default(RecoveryApplianceType) means no appliance information.
    /// </summary>
    public enum RecoveryApplianceType
    {
        Unknown,//No information about recoveryAppliance type
        VRA,//The vMware VM is hosted on recoverypoint Enabled VSphere
        WRA //The vMware VM is hosted on recoverypoint Enabled Onsite Appliance
    }
}
