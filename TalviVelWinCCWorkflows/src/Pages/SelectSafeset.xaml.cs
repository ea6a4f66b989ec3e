/*
 * A wizard page for choosing the safeset to restore or mount from, entering its encryption
 * password, and optionally picking an alternate safeset location through the Browse dialog. Model
 * property changes decide whether Next is allowed by updating canProceed and calling
 * CanNavigationChanged, and changing the safeset resets the view models that depend on it. Moving
 * forward checks the combo box text, the parsed safeset id and ValidateSaveData.ValidateSafeset,
 * then tests whether the catalog is already downloaded and may rebuild the summary list.
 * Activation copies the saved password and hint into the page, and each dialog swaps the help
 * topic while it is open and restores it afterwards.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.WinCC.Workflows.Controls;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Logging;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Drawing;

namespace TalviVel.WinCC.Workflows.Pages
{
	/// <summary>
	/// Interaction logic for SelectSafeset.xaml
	/// </summary>
	public partial class SelectSafeset : WizardPage<SelectSafesetViewModel>
	{
		/// <summary>
		/// Hint text captured in OnActivated from the job's encryption options and passed to the
		/// PasswordHint window; it stays null until the page has been activated.
		/// </summary>
		private string passwordHint;
		#region Constructor methods
		public SelectSafeset()
		{
			InitializeComponent();
			SetEncryptedJobImage();
		}
		#endregion

		#region Overridden implementation methods
		public override void PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "SelectedSafeset"
				|| e.PropertyName == "Password"
				|| e.PropertyName == "PasswordVerify")
			{
				// Any change to the safeset or to either password re-evaluates whether Next can be
				// used.
				this.CanNavigationChanged(this, ActionCommand.Next);
			}
			
			if (e.PropertyName == "SelectedSafeset" || 
				e.PropertyName == "SelectedSafesetId")
			{
				// A different safeset invalidates pages built on the old one, so the database
				// selection and VMDK catalog browse view models are reset by their type names.
				Model.ParentModel.ResetModels(new string[] { typeof(SelectDatabasesViewModel).Name,
					typeof(Code.VMDKShareCatalogBrowseViewModel).Name });
			}

			if (e.PropertyName == "IsAlternateSafesetLocationVisible" ||
				e.PropertyName == "AlternateSafesetLocationPath" ||
				e.PropertyName == "IsSafesetComboboxEmpty")
			{
				// Next is allowed when the location is the vault or a non-blank alternate path is
				// set, and the safeset list is not empty; for example, a non-vault location with
				// path "   " trims to empty and blocks Next.
				canProceed = (Model.SelectedSafesetLocation.LocationType == SafesetLocationType.Vault ||
					(Model.AlternateSafesetLocationPath != null && Model.AlternateSafesetLocationPath.Trim() != string.Empty)) &&
					Model.IsSafesetComboboxEmpty == false;
				
				this.CanNavigationChanged(this, ActionCommand.Next);
			}
		}

		public override void OnNavigating(Direction direction, System.ComponentModel.CancelEventArgs e)
		{
			// Blank or whitespace-only combo text counts as invalid even if an item was chosen
			// earlier.
			bool isInvalid = this.SafesetsComboBox.Text.Trim() == string.Empty;
			// SelectedSafesetId is parsed before the direction check; an empty or non-numeric
			// id leaves parsed false rather than throwing.
			uint safesetId;
			bool parsed = uint.TryParse(Model.SelectedSafesetId, out safesetId);
			if (direction == Direction.Forward)
			{
				// Any of the three failures cancels navigation; only the blank-text case also
				// clears SelectedSafesetId so the model does not keep a stale id.
				if (isInvalid || !parsed || ValidateSaveData.ValidateSafeset(RestoreOptions, Model) == false)
				{
					if (isInvalid)
					{
						Model.SelectedSafesetId = string.Empty;
					}
					e.Cancel = true;
					return;
				}
				else
				{
					DetectIfCatalogsDownloaded();

					// A negative safeset id or a missing agent time zone makes the summary use the
					// safeset's own id and backup time instead of the parsed id and the current
					// UTC time.
					bool dummyTimezone = Model.SelectedSafeset.Id < 0 ||
						Model.ParentModel.Agent.AgentFeatures.TimeZoneInfo == null;

					string key = SharedResource.RestoreSummary_SafesetLocation;
					string key2 = SharedResource.RestoreSummary_RestoreFromSafeset;

					// The summary is rebuilt only when it already has a location entry and that
					// entry is null or the chosen id differs from RestoreOptions.SafesetId; Reset
					// clears the whole list before the location and safeset lines are added again.
					if (Model.ParentModel.SummaryList.ContainsKey(key) &&
						(Model.ParentModel.SummaryList[key] == null || safesetId != RestoreOptions.SafesetId))
					{
						TalviVel.UI.Shared.Business.Jobs.Restore.Safeset tmp = RestoreOptions.Safeset;
						string location = FormatSafsetLocation();
						Model.ParentModel.SummaryList.Reset();
						Model.ParentModel.SummaryList.Add(key, ItemType.TEXT, location);
						Model.ParentModel.SummaryList.Add(key2, ItemType.TEXT,
							new SafesetFormatter().BaseFormat(
								new object[] {
									tmp.Id.ToString(),
									dummyTimezone ? tmp.Id : safesetId,
									dummyTimezone ? tmp.BackupTime : DateTime.UtcNow,
									Model.ParentModel.Agent.AgentFeatures.TimeZoneInfo },
								dummyTimezone));

						// Mount wizards also list the share idle timeout with its unit and whether
						// bandwidth throttling is turned off.
						if (Model.ParentModel.WizType == WizardType.Mount)
						{
							Model.ParentModel.SummaryList.Add(SharedResource.RestoreSummary_ShareIdleTime, ItemType.TEXT,
								RestoreOptions.MountOptions.MountTimeout.ToString() + " " + SharedResource.RestoreSummary_ShareIdleTimeunit);
							Model.ParentModel.SummaryList.Add(SharedResource.RestoreSummary_BandwidthSetting, ItemType.TEXT,
								BandwidthConverter.BaseFormat(!RestoreOptions.EnableBandwidthThrottling));
						}
					}
				}
			}
			// This runs in both directions; a failed TryParse leaves safesetId at 0, so parsed is
			// checked as well before the match is used.
			var safeset = Model.Safesets.ToList().FirstOrDefault(item => item.Id == safesetId);
			if (parsed && safeset != null)
			{
				// Set the selected item on the SafesetsComboBox (UserControl) to ensure it displays correctly 
				// (In the event the ComboBox Text property does not match the selection)
				if (SafesetsComboBox.SelectedItem == null || ((Safeset)(SafesetsComboBox.SelectedItem)).Id != safesetId)
				{
					SafesetsComboBox.SelectedItem = safeset;
				}
			}
		}

		private void DetectIfCatalogsDownloaded()
		{
			// Only a CatalogNotFound reason marks the catalog as not downloaded; any other
			// CatalogBrowsingBusinessException reason still sets IsCatalogDownloaded to true.
			try
			{
				// uint.Parse throws on a non-numeric id and that exception is not caught here; the
				// method is only called after OnNavigating's TryParse has succeeded.
				var RootNodes = Model.ParentModel.Job.GetCatalogBrowseTree(uint.Parse(Model.SelectedSafesetId)).RootNodes;
				// No Exception, so Catalog data has been previously downloaded.
				Model.IsCatalogDownloaded = true;
			}
			catch (CatalogBrowsingBusinessException ex)
			{
				// If a CatalogBrowsingBusinessException exception has been caught with the Reason property set to CatalogNotFound,
				// we know we have not yet downloaded Catalog data for this safeset.
				Model.IsCatalogDownloaded = !(ex.Reason == CatalogBrowsingBusinessException.ReasonType.CatalogNotFound);
			}
		}

		public override void OnActivating(Direction direction)
		{
			// When the restore mode page reports a change, its flag is cleared so this runs once
			// per change, the location falls back to the vault, and Next is enabled again.
			if (Model.ParentModel.ViewModels.ContainsKey(typeof(RestoreModeViewModel).Name))
			{
				var viewModel = Model.ParentModel.ViewModels[typeof(RestoreModeViewModel).Name];
				var restoreModeViewModel = (RestoreModeViewModel)(object)viewModel;
				if (restoreModeViewModel != null && restoreModeViewModel.IsChanged)
				{
					restoreModeViewModel.IsChanged = false;
					Model.SetDefaultAvailableSafesetLocationToVault();
					canProceed = true;
					this.CanNavigationChanged(this, ActionCommand.Next);
				}
			}
			// Mount wizards cannot change the source location.
			comboBoxAvailableSources.IsEnabled = Model.ParentModel.WizType != WizardType.Mount;

			SafesetsComboBox.TimeZone = Model.ParentModel.Agent.AgentFeatures.TimeZoneInfo;
			// The safeset combo box is editable only for native jobs.
			SafesetsComboBox.IsReadOnly = !Model.ParentModel.Job.NativeJob;
		}

		public override void OnActivated(Direction direction)
		{
			// Both password boxes start from the single password stored in the restore options, so
			// they match on entry.
			this.passwordBox1.Password = this.RestoreOptions.Password;
			this.passwordBox2.Password = this.RestoreOptions.Password;
			this.passwordHint = this.Model.ParentModel.Job.EncryptionOptions.PasswordHint;
		}

		public override string DisplayName
		{
			get { return UI.Shared.Resources.Messages.DisplayNameSelectSafeset; }
		}

		public override string DisplayDescription
		{
			get { return UI.Shared.Resources.Messages.DisplayNameSelectSafeset; }
		}

		public override int HelpTopicID
		{
			get
			{
				return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.SelectSafeset);
			}
		}
		#endregion

		#region Event handles methods
		private void buttonPasswordHint_Click(object sender, RoutedEventArgs e)
		{
			// Displays the password hint window
			PasswordHint passwordHint = new PasswordHint(this.passwordHint);
			// Setup owner window
			passwordHint.Owner = Window.GetWindow(this);
			// Set context sensitive help page
			WebHelpManager.WebHelp.CurrentSetHelpTopicID = passwordHint.HelpTopicID;
			// Setup window startup location
			passwordHint.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			// Display the password hint window
			passwordHint.ShowDialog();
			// Replace the help topic with the old value to ensure the correct help page is shown upon page refresh
			WebHelpManager.WebHelp.CurrentSetHelpTopicID = this.HelpTopicID;
			return;
		}

		/// <summary>
		/// Uses the system information icon, converted from its icon handle and shown at 16 by 16.
		/// </summary>
		public void SetEncryptedJobImage()
		{
			imgEncryptedJob.Source = Imaging.CreateBitmapSourceFromHIcon((SystemIcons.Information).Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
			imgEncryptedJob.Height = 16.0;
			imgEncryptedJob.Width = 16.0;
		}

		/// <summary>
		/// The Browse dialog writes its selection into the shared BrowseDialogModel; on OK the
		/// selected node's Id becomes AlternateSafesetLocationPath, a property PropertyChanged
		/// above watches.
		/// </summary>
		private void buttonAlternateSafesetLocationBrowse_Click(object sender, RoutedEventArgs e)
		{
			// Reset the selected node manually, since the Browse dialog will not do it for us.
			Model.BrowseDialogModel.SelectedNode = null;

			// Launch the Browse dialog
			Browse browse = new Browse(Model.Agent, Model.BrowseDialogModel);
			browse.Owner = Window.GetWindow(this);
			// The help topic points at the dialog while it is modal and is restored after it
			// closes, whatever the result.
			WebHelpManager.WebHelp.CurrentSetHelpTopicID = browse.HelpTopicID;
			browse.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			if (browse.ShowDialog() == true)
			{
				if (Model.BrowseDialogModel.SelectedNode != null)
				{
					Model.AlternateSafesetLocationPath = Model.BrowseDialogModel.SelectedNode.Id;
				}
				else
				{
					LogManager.Logger.Error("Restore from an alternate safeset location: BrowseDialogModel has a null SelectedNode after selection");
				}	
			}
			WebHelpManager.WebHelp.CurrentSetHelpTopicID = this.HelpTopicID;
		}

		private void buttonManagementConsoleUrl_Click(object sender, RoutedEventArgs e)
		{
			Uri uri = Model.ApplianceManagementConsoleURL;
			// Open the Management Console in the defaut web browser
			string browserName = TalviVel.UI.Shared.Utility.WebBrowser.getDefaultWebBrowser();
			Process.Start(browserName, uri.ToString());
		}


		private void passwordBox_PasswordChanged(object sender, RoutedEventArgs e)
		{
			// Both boxes are copied on every change to either, so the model always holds the
			// current pair for comparison.
			Model.Password = passwordBox1.Password;
			Model.PasswordVerify = passwordBox2.Password;
		}

		private void SafesetsComboBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Clearing the combo text clears the selected id, which PropertyChanged treats as a
			// change of safeset.
			if (this.SafesetsComboBox.Text == null || this.SafesetsComboBox.Text.Trim() == string.Empty)
			{
				Model.SelectedSafesetId = string.Empty;
			}
		}
		#endregion

		#region Private methods
		private AbstractRestoreOptions RestoreOptions
		{
			get
			{
				return Model.ParentModel.RestoreOptions;
			}
		}

		private string FormatSafsetLocation()
		{
			string location;
			// Non-vault locations show their internal name; the vault case formats the vault name
			// taken from this page's own view model, looked up by ModelName.
			if (RestoreOptions.SafesetLocation.LocationType != SafesetLocationType.Vault)
				location = RestoreOptions.SafesetLocation.InternalName;
			else
				location = String.Format(SharedResource.SafesetLocation_Vault, ((SelectSafesetViewModel)(Model.ParentModel.ViewModels[ModelName])).Vault.VaultName);
			return location;
		}
		#endregion

		public override void InitModel()
		{
			// The base receives true when there is no model yet or its agent is missing.
			base.InitModel((Model == null || Model.IsAgentNull) ? true : false);
		}

		private void buttonAdvancedOptions_Click(object sender, RoutedEventArgs e)
		{
			ShareOptions _shareOptions = new ShareOptions(new ShareOptionViewModel(Model.ParentModel.Job, Model.ParentModel.RestoreOptions));
			// Setup owner window
			_shareOptions.Owner = Window.GetWindow(this);
			// Set context sensitive help page
			WebHelpManager.WebHelp.CurrentSetHelpTopicID = _shareOptions.HelpTopicID;
			// Setup window startup location
			_shareOptions.WindowStartupLocation = WindowStartupLocation.CenterOwner;
			_shareOptions.ShowDialog();
			// Only an OK result saves the timeout and bandwidth choice; uint.Parse throws if
			// MountTimeout is not a non-negative whole number.
			if (_shareOptions.DialogResult == true)
			{
				ValidateSaveData.SaveMountOptions(RestoreOptions, 
					uint.Parse(_shareOptions.Model.MountTimeout), 
					_shareOptions.Model.UseAllAvailableBandwidth);
			}

			// Replace the help topic with the old value to ensure the correct help page is shown upon page refresh
			WebHelpManager.WebHelp.CurrentSetHelpTopicID = this.HelpTopicID;
			return;
		}
	}
}
