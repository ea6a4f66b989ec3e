/*
 * Browse request tagged with the File data source; otherwise it is the base request, and an empty
 * start location asks for the top of the tree.
 */
using System;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    [Serializable]
    internal class FileSystemBrowseRequest : AbstractObjectBrowseRequest
    {
        public FileSystemBrowseRequest(string startLocation, uint pageSize)
            : base(startLocation, pageSize)
        {
        }

        public override DataSourceType DataSourceType => DataSourceType.File;
    }
}
