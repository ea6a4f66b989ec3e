/*
 * Holds a page's path and type strings. Path reads as "MainPath" whenever it is null or empty, so
 * a default-constructed definition reports that path while Type stays null.
 */
using System;

namespace TalviVel.UI.Shared.WizardFramework.UI.Pages
{
	public class WizardPageDefinition
	{
		private string path;
		private string type;
		public WizardPageDefinition()
		{

		}
		public WizardPageDefinition(string path, string type)
		{
			this.path = path;
			this.type = type;
		}

		public string Path
		{
			get
			{
				if (!string.IsNullOrEmpty(path))
					return path;
				else return "MainPath";
			}
			set
			{
				path = value;
			}
		}
		public string Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}
	}
}
