/*
 * Browse request for UNC paths that carries a job id and optional credentials into the SOAP browse
 * structure built by the base class.
 */
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Common;
using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;

namespace TalviVel.UI.Shared.Business.Browsing.FileSystem
{
    [Serializable]
    internal class UncFileSystemBrowseRequest : AbstractObjectBrowseRequest
    {
        private Credentials credentials;

        private string jobId;

        public UncFileSystemBrowseRequest(string startLocation, uint pageSize, Credentials credentials, string jobId)
            : base(startLocation, pageSize)
        {
            this.credentials = credentials;
            this.jobId = jobId;
        }

        public override DataSourceType DataSourceType => DataSourceType.UncFile;

        /// <summary>
        /// jobId is copied even when null, while credentials are converted only when present;
        /// otherwise the credentials field stays as the base ToSoapObject left it.
        /// </summary>
        public override ObjectBrowseInfo ToSoapObject()
        {
            ObjectBrowseInfo browseInfo = base.ToSoapObject();
            browseInfo.jobId = this.jobId;

            if (this.credentials != null)
            {
                browseInfo.credentials = credentials.ToSoapObject();
            }

            return browseInfo;
        }
    }
}
