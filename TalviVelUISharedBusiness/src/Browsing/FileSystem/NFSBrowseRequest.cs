/*
 * Browse request tagged with the NetworkFileSystem data source and otherwise identical to the base
 * request.
 */
using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    [Serializable]
    internal class NFSBrowseRequest : AbstractObjectBrowseRequest
    {
        public NFSBrowseRequest(string startLocation, uint pageSize)
            : base(startLocation, pageSize)
        {
        }

        public override DataSourceType DataSourceType => DataSourceType.NetworkFileSystem;
    }
}
