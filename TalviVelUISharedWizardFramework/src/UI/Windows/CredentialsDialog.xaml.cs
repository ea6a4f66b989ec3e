/*
 * Modal dialog that collects a user name, password and address for credential validation. OK and
 * Cancel set DialogResult, which closes a window shown with ShowDialog, and the three read-only
 * properties return the typed values afterwards.
 */
using System.Windows;

namespace TalviVel.UI.Shared.WizardFramework.UI.Windows
{
	public partial class CredentialsDialog : Window
	{
		public CredentialsDialog()
		{
			InitializeComponent();
			this.ucBanner.SetDescription("Validate Credentials");
		}

		private void OnOkClick(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
		}

		private void OnCancelClick(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
		}

		public string UserName
		{
			get { return this.txtUsername.Text; }
		}

		public string Password
		{
			get { return this.txtPassword.Password; }
		}

		public string Address
		{
			get { return this.txtAddress.Text; }
		}
	}
}
