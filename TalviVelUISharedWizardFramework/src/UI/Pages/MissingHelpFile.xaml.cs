/*
 * A page holding an empty title label and a spacer, built from its markup; it adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;

namespace TalviVel.UI.Shared.WizardFramework.UI.Pages
{
	/// <summary>
	/// Interaction logic for MissingHelpFile.xaml
	/// </summary>
	public partial class MissingHelpFile : Page
	{
		public MissingHelpFile()
		{
			InitializeComponent();
		}
	}
}
