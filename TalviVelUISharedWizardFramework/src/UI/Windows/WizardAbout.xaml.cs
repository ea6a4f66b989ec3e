/*
 * About window that shows the product name, the entry assembly's informational version and one
 * line for each detail the caller supplies. Clicking the logo opens a fixed web address through
 * the shell.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.WizardFramework.Components;

namespace TalviVel.UI.Shared.WizardFramework.UI.Windows
{
	public partial class WizardAbout : Window, IWizardAboutWindow
	{
		public WizardAbout()
		{
			InitializeComponent();
		}

		private void OnLogoMouseUp(object sender, MouseButtonEventArgs e)
		{
			Process.Start(@"http://www.vendor.example");
		}

		/// <summary>
		/// Returns an empty string when the entry assembly has no informational version attribute
		/// or reading it throws, so the label then reads "Version: " with nothing after it.
		/// </summary>
		private string GetProductVersion()
		{
			string result = string.Empty;

			try
			{
				object[] attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);

				if (attributes != null && attributes.Length > 0)
				{
					result = ((AssemblyInformationalVersionAttribute)attributes[0]).InformationalVersion;
				}
			}
			catch (Exception ex)
			{
				result = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// Each key becomes a TextBlock reading "key: value", styled from the TextBlockContent
		/// resource and docked to the top. Rows are appended, so a second call lists the details
		/// twice. A null dictionary adds no rows.
		/// </summary>
		public void SetDetails(string productName, Dictionary<string, string> applicationDetails)
		{
			this.Title = "About " + productName;
			this.tbProductName.Text = productName;

			string version = this.GetProductVersion();
			this.tbVersion.Text = string.Format("Version: {0}", version);

			if (applicationDetails != null)
			{
				foreach (string item in applicationDetails.Keys)
				{
					TextBlock tb = new TextBlock();
					tb.Style = (Style)this.FindResource("TextBlockContent");
					tb.Text = string.Format("{0}: {1}", item, applicationDetails[item]);
					DockPanel.SetDock(tb, Dock.Top);

					spDetails.Children.Add(tb);
				}
			}
		}
	}
}
