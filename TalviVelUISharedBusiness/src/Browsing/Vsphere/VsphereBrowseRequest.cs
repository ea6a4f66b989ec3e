/*
 * An object browse request for vSphere: the start location and page size go to the base request,
 * and the data source type is fixed to VMware.
 */
using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.Vsphere
{
    [Serializable]
    internal class VsphereBrowseRequest : AbstractObjectBrowseRequest
    {
        public VsphereBrowseRequest(string startLocation, uint pageSize) : base(startLocation, pageSize)
        {
        }

        public override DataSourceType DataSourceType
        {
            get
            {
                return DataSourceType.VMware;
            }
        }
    }
}
