/*
 * Holds one page of log lines, whether the agent has more pages, and the culture used for display.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Log
{
	public class LogPageContent
	{
		private List<string> _lines;

		public bool HasMorePages { get; protected set; }

		public List<string> Lines
		{
			get
			{
				// Each line is localized through XmlLocalize with Culture.Name on every read, and
				// a new list comes back each time, so edits to it never reach the stored lines.
				return _lines.Select(
					l => TalviVel.UI.Shared.I18NBridge.Utility.XmlLocalize.translateXML(Culture.Name, true, l, false)).ToList();
			}
			protected set
			{
				_lines = value;
			}
		}

		public CultureInfo Culture { get; protected set; }

		public LogPageContent(SOAP.FilteredLogPage soapFilteredPage, CultureInfo culture)
		{
			// Goes through the setter so _lines exists before the SOAP line texts are added.
			Lines = new List<string>();

			if (soapFilteredPage.lines != null)
			{
				soapFilteredPage.lines.ToList().ForEach(l => _lines.Add(l.text));
			}

			HasMorePages = soapFilteredPage.more;

			Culture = culture;
		}

		public LogPageContent( List<string> lines, bool hasMorePages, CultureInfo culture )
		{
		    Lines = lines;
		    HasMorePages = hasMorePages;
			Culture = culture;
		}
	}
}
