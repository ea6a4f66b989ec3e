/*
 * A selection item for a device node with a file filter and an optional folder filter. It is
 * converted to one ObjectSelector starting at the device's internal path.
 */
using System;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Jobs.Restore
{
	public class RestoreDeviceSelectionItem : RestoreSelectionItem
	{
		private string internalPath;
		private string displayPath;
		private Pattern fileFilter;
		private Pattern folderFilter;

		public RestoreDeviceSelectionItem(ICatalogNode node, Pattern fileFilter, Pattern folderFilter, bool recursive, SelectionItemType selectionType)
			: base(node, recursive, selectionType)
		{
			// Only Device nodes are accepted and a file filter is required; the folder filter may
			// be null.
			if (node.NodeType != NodeType.Device)
			{
				throw new ArgumentException("Wrong node type");
			}

			if (null == fileFilter)
			{
				throw new ArgumentNullException("pattern");
			}

			internalPath = node.InternalPath;
			displayPath = node.DisplayPath;
			this.fileFilter = fileFilter;
			this.folderFilter = folderFilter;
		}

		public override string DisplayContainer
		{
			get { return displayPath; }
		}

		public override string DisplayItem
		{
			// Shown as the file filter text, with the device's display path as its container.
			get { return fileFilter.Value; }
		}
		
		internal override ObjectSelector ToSoapObject()
		{
			ObjectSelector selector = new ObjectSelector();
			selector.recursive = recursive;
			selector.startLocation = internalPath;
			selector.specs = new ObjectSpec[] { fileFilter.ToSoapObject() };
			// The folder filter becomes containerSpecs only when one was given.
			if (folderFilter != null)
			{
				selector.containerSpecs = new ObjectSpec[] { folderFilter.ToSoapObject() };
			}
			return selector;
		}

		public override bool Equals(RestoreSelectionItem other)
		{
			var v = other as RestoreDeviceSelectionItem;
			if (v == null)
			{
				return false;
			}
         // Two items are equal only when both are device items with equal base state, equal paths
         // and equal filters; the filters are compared with ==.
         return base.Equals(other) && internalPath == v.internalPath && displayPath == v.displayPath && fileFilter == v.fileFilter && folderFilter == v.folderFilter;
		}
	}
}
