/*
 * Describes one SQL Server object browse for the agent. The base request carries the start
 * location and page size, and this type adds the data source kind, optional credentials and an
 * optional job id. ToSoapObject turns the request into the SOAP ObjectBrowseInfo that the agent
 * call sends. The data source kind decides which object return type the base request reports.
 */
using System;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;

namespace TalviVel.UI.Shared.Business.Browsing.SQL
{
	[Serializable]
	class SQLBrowseRequest : AbstractObjectBrowseRequest
    {
        private Credentials credentials;
        private DataSourceType dataSourceType;
		private string jobId;

        public SQLBrowseRequest(string startLocation, DataSourceType dataSourceType, uint pageSize, Credentials credentials)
            : base(startLocation, pageSize)
        {
            this.credentials = credentials;
            this.dataSourceType = dataSourceType;
        }

		/// <summary>
		/// Chains to the four-argument constructor first, so jobId is the only field this overload
		/// adds; with the other overload jobId stays null.
		/// </summary>
		public SQLBrowseRequest(string startLocation, DataSourceType dataSourceType, uint pageSize, Credentials credentials, string jobId)
			: this(startLocation, dataSourceType, pageSize, credentials)
        {
			this.jobId = jobId;
        }

        public override DataSourceType DataSourceType
        {
            get { return this.dataSourceType; }
        }

        protected override ObjectReturnType ObjectReturnType
        {
            get
            {
                // A VSS browse asks for volume objects; VDI and any other kind fall through to
                // disk objects.
                switch (this.dataSourceType)
                {
                    case DataSourceType.VDI_SQL_SERVER:
                        return ObjectReturnType.orDiskObject;
                    case DataSourceType.VSS_SQL_SERVER:
                        return ObjectReturnType.orVolumeObject;
                    default:
                        return ObjectReturnType.orDiskObject;
                }
            }
        }

        public override TalviVel.Shared.AgentAPI.SOAP.ObjectBrowseInfo ToSoapObject()
        {
            ObjectBrowseInfo soapObject = base.ToSoapObject();
			soapObject.jobId = this.jobId;

            // Credentials are optional; without them the SOAP credentials field is left as the
            // base object produced it.
            if (this.credentials != null)
            {
                soapObject.credentials = this.credentials.ToSoapObject();
            }

            return soapObject;
        }
    }
}
