/*
 * Wizard page that sets where a SQL restore writes its database: the original database or an
 * alternate name, and the default file location or an alternate path. On activation it offers the
 * alternate-database choice only when exactly one database is selected on the select-databases
 * page, and it subscribes once to the view model's property changes. Those changes recompute the
 * invalid-character warning and whether Next is allowed. Going forward saves the choices into the
 * shared restore options and rebuilds the restore-destination entries of the summary list. The
 * page is hidden unless the restore mode is SQL.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Threading;
using TalviVel.UI.Shared.Business.Jobs.Restore.SQL;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.WinCC.Workflows.Controls;
using TalviVel.UI.Shared.WizardFramework.UI.Windows;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.WinCC.Workflows.Pages
{
  /// <summary>
  /// Interaction logic for DestinationDatabase.xaml
  /// </summary>
  public partial class DestinationDatabase : WizardPage<DestinationDatabaseViewModel>
  {
      /// <summary>
      /// Keeps Model_PropertyChanged from being subscribed again on every activation; it is never
      /// reset, so the handler stays attached for the page's lifetime.
      /// </summary>
      bool isEventRegistered;
      public DestinationDatabase()
      {
          InitializeComponent();
          // Next starts enabled and is only turned off once one of the watched model properties
          // changes to an invalid value.
          canProceed = true;
          isEventRegistered = false;
      }

      /// <summary>
      /// Called by the framework when this page is activated.
      /// </summary>
      /// <param name="direction">The direction the wizard page is navigating.</param>
      public override void OnActivated(Direction direction)
      {
          // If this turns IsEnabled from true to false, AlternateDatabaseRadio_IsEnabledChanged
          // forces the original-database choice.
          AlternateDatabaseRadio.IsEnabled = this.IsAlternateDatabaseEnabled;
          if (!isEventRegistered)
          {
              Model.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Model_PropertyChanged);
              isEventRegistered = true;
          }
      }
      void Model_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
      {
          // Only these four properties affect validity; any other change leaves canProceed as it
          // is.
          if (e.PropertyName == "IsAlternateDatabase" || e.PropertyName == "IsAlternatePath" || e.PropertyName == "AlternateDBName" || e.PropertyName == "AlternatePath")
          {
              // The invalid-character warning is shown only in alternate-database mode and is
              // cleared otherwise.
              Model.ShowWarning = Model.IsAlternateDatabase ? Model.IsAlternateDBNameContainsInvalidCharacters : false;
              // Each alternate value is checked only while its option is selected, e.g. an invalid
              // alternate path does not block Next while the default location is chosen.
              if ((Model.IsAlternateDatabase && !Model.IsValidAlternateDBName) ||
                  (Model.IsAlternatePath && !Model.IsValidAlternatePath))
              {
                  canProceed = false;
              }
              else
              {
                  canProceed = true;
              }
              // Tells the wizard to read canProceed again for the Next button.
              this.CanNavigationChanged(this, TalviVel.UI.Shared.WizardFramework.UI.Sections.ActionCommand.Next);              
          }
      }
      /// <summary>
      /// Called by the framework when the wizard page is navigating.
      /// </summary>
      /// <param name="direction">The direction the wizard page is navigating.</param>
      public override void OnNavigating(Direction direction, CancelEventArgs e)
      {
          if(direction == Direction.Forward)
          { 
              // The choices are written into the shared restore options before the summary entries
              // are rebuilt.
              ValidateSaveData.SaveDestinationDatabase(Model.ParentModel.RestoreOptions,Model);
              // The restore-destination section is reset first so the four entries added below
              // describe only the current choices.
              Model.ParentModel.SummaryList.Reset(SharedResource.RestoreSummary_RestoreDestination);

              // Alternate values are trimmed for display, while the original database is shown as
              // a fixed resource text.
              Model.ParentModel.SummaryList.Add(SharedResource.RestoreSummary_TargetDatabaseName, ItemType.TEXT, Model.IsOriginalDatabase ? SharedResource.RestoreSummary_OriginalDatabaseName : Model.AlternateDBName.Trim());
              Model.ParentModel.SummaryList.Add(SharedResource.RestoreSummary_OverwriteOption, ItemType.TEXT, Model.IsOverrideExistingDatabases ? SharedResource.RestoreSummary_OverwriteExistingDatabases : SharedResource.RestoreSummary_NotOverwriteExistingDatabases);
              Model.ParentModel.SummaryList.Add(SharedResource.RestoreSummary_RecoveryOption, ItemType.TEXT, Model.IsNoRecoveryOption ? SharedResource.RestoreSummary_UseNoRecoveryOption : SharedResource.RestoreSummary_DoNotUseNoRecoveryOption);
              Model.ParentModel.SummaryList.Add(SharedResource.RestoreSummary_FileFallBackLocation, ItemType.TEXT, Model.IsDefaultLocation ? SharedResource.RestoreSummary_InstanceDefaultLocation : Model.AlternatePath.Trim());
          }
      }

      public override bool Hidden
      {
          // The page is hidden for every restore mode other than SQL.
          get { return (Model.ParentModel.RestoreOptions as SQLRestoreOptions).RestoreMode != SQLRestoreMode.SQL; }
      }

      public override int HelpTopicID
      {
          get { return HelpIdConverter.ConvertHelpResourceToID(TalviVel.WinCC.UserControls.Resources.ContextSensitiveHelpTopics.SQLRestore_DestinationDatabase); }
      }

      public bool IsAlternateDatabaseEnabled
      {
          // True only when exactly one database is selected; with zero, two or more selected, the
          // alternate-database option is disabled.
          get { return (Model.ParentModel.ViewModels[typeof(SelectDatabasesViewModel).Name] as SelectDatabasesViewModel).RestoreSelectedItems.Count == 1; }

      }

      /// <summary>
      /// Called when the BrowseButton button is clicked.
      /// Opens the Targetpath Browse dialog and validates the selected path.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void BrowseButton_Click(object sender, System.Windows.RoutedEventArgs e)
      {

          // Cleared first so a node left from an earlier browse is not taken as this dialog's
          // result.
          Model.BrowseDialogModel.SelectedNode = null;
          TalviVel.WinCC.Workflows.Controls.Browse browseDestinationPath = new Browse(Model.ParentModel.Agent, Model.BrowseDialogModel);
          // The owner is needed for CenterOwner to centre the dialog on the wizard window.
          browseDestinationPath.Owner = System.Windows.Window.GetWindow(this);
          // Points context help at the browse dialog's topic while it is open.
          WebHelpManager.WebHelp.CurrentSetHelpTopicID = browseDestinationPath.HelpTopicID;
          browseDestinationPath.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
          // ShowDialog returns a nullable bool; only true is acted on, so cancelling or closing
          // the dialog leaves AlternatePath unchanged.
          if (browseDestinationPath.ShowDialog() == true)
          {
              if (Model.BrowseDialogModel.SelectedNode != null)
              {
                  Model.AlternatePath = Model.BrowseDialogModel.SelectedNode.Id;
              }
              else
              {
                  LogManager.Logger.Error("Select alternate path: BrowseDialogModel has a null SelectedNode after selection");
              }
          }
      }

    private void AlternateDatabaseRadio_IsEnabledChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
    {
      // When the alternate option becomes unavailable, e.g. after a second database is selected,
      // both the model and the two radio buttons are switched back to the original database so no
      // hidden alternate choice remains.
      if (AlternateDatabaseRadio.IsEnabled == false)
      {
        Model.IsOriginalDatabase = true;
        Model.IsAlternateDatabase = false;
        AlternateDatabaseRadio.IsChecked = false;
        OriginalDatabase.IsChecked = true;
      }
    }
  }
}
