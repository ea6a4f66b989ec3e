/*
 * Describes a catalog browse of volume image backups for a job and its safesets. The request
 * matches every name with one wildcard pattern, performs no search and asks for hot-add drive
 * objects. Its SOAP form is marked as an image-only restore browse, or as an image browse via
 * catalog when app-aware nodes are wanted.
 */
using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.Constants;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Browsing.VIMG.Catalog
{
	[Serializable]
	class VIMGCatalogBrowseRequest : AbstractCatalogBrowseRequest
	{
		internal const string WILDCARD_PATTERN = "*.*";

		public bool IncludeAppAwareNodes { get; set; }

		private const string StartupLocation = "";
		private PatternCollection patterns;

		public VIMGCatalogBrowseRequest(string startLocation, uint pageSize, JobReference jobReference, IEnumerable<uint> safesetIds)
			: base(startLocation, pageSize, jobReference, safesetIds, false)
		{
			// The pattern list is built once per request and handed out as FilterPatterns.
			this.patterns = new PatternCollection();
			this.patterns.Add(new Pattern(WILDCARD_PATTERN));
		}

		protected override bool PerformSearch
		{
			get { return false; }
		}

		protected override ObjectReturnType ObjectReturnType
		{
			get { return ObjectReturnType.orHotAddDriveOnly; }
		}

		protected override PatternCollection FilterPatterns
		{
			get { return this.patterns; }
		}

		public override TalviVel.Shared.AgentAPI.SOAP.ObjectBrowseInfo ToSoapObject()
		{
			TalviVel.Shared.AgentAPI.SOAP.ObjectBrowseInfo soapObject = base.ToSoapObject();
			// This default is set first so that the app-aware branch below can override it; the
			// order of the two assignments decides which option is sent.
			soapObject.RestoreBrowseOption = TalviVel.Shared.Constants.RestoreBrowseType.RestoreOnlyImage;

			// Reading filters[0] assumes the base SOAP object has at least one filter.
			if (string.IsNullOrEmpty(soapObject.filters[0].startLocation))
			{
				if (!string.IsNullOrEmpty(StartupLocation))
				{
					soapObject.filters[0].startLocation = StartupLocation;
				}
			}

			if (this.IncludeAppAwareNodes)
            {
                soapObject.RestoreBrowseOption = RestoreBrowseType.RestoreOnlyImageViaCatalog; // this type of browse includes applications in the tree
            }

			return soapObject;
		}
	}
}
