/*
 * Builds the failure window from the same section controls as the main wizard, but sets them up
 * for an error screen before placing them. The action bar is cut down to Exit and Logs, the banner
 * description is blanked, and a failureboard takes the billboard's place in the dock panel.
 * Sections are matched by interface. If the list lacks an action bar, banner or failureboard, the
 * layout calls below throw.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.UI.Shared.WizardFramework.Components;

namespace TalviVel.UI.Shared.WizardFramework.UI.Windows
{
    /// <summary>
    /// Interaction logic for WizardFailure.xaml
    /// </summary>
    public partial class WizardFailure : Window, IWizardWindow
    {
        public WizardFailure()
        {
            this.InitializeComponent();
        }

        #region IWizardWindow Members

        public void AddSections(List<UserControl> wizardSections)
        {
            UserControl actionBar = null;
            UserControl banner = null;
            UserControl billboard = null;

            foreach (UserControl section in wizardSections)
            {
                if (section is IWizardActionBar)
                {
                    // Exit and Logs get true for both flags and every other command gets false, so
                    // leaving the wizard and opening the logs are the only button actions left.
                    List<NavigationInfo> navigationStates = new List<NavigationInfo>();
                    navigationStates.Add(new NavigationInfo(ActionCommand.Back, false, false));
                    navigationStates.Add(new NavigationInfo(ActionCommand.Exit, true, true));
                    navigationStates.Add(new NavigationInfo(ActionCommand.Finish, false, false));
                    navigationStates.Add(new NavigationInfo(ActionCommand.Next, false, false));
                    navigationStates.Add(new NavigationInfo(ActionCommand.Print, false, false));
                    navigationStates.Add(new NavigationInfo(ActionCommand.Help, false, false));
                    navigationStates.Add(new NavigationInfo(ActionCommand.Logs, true, true));

                    ((IWizardActionBar)section).SetNavigationState(navigationStates);

                    actionBar = section;
                }
                else if (section is IWizardBanner)
                {
                    IWizardBanner wizardBanner = section as IWizardBanner;
                    wizardBanner.SetDescription(String.Empty);
                    banner = section;
                }
                else if (section is IWizardFailureboard)
                {
                    billboard = section;
                }
            }
            
            DockPanel.SetDock(banner, Dock.Top);
            DockPanel.SetDock(actionBar, Dock.Bottom);

            // Clearing the local sizes lets each section stretch across its part of the dock
            // panel.
            banner.ClearValue(UserControl.WidthProperty);
            actionBar.ClearValue(UserControl.WidthProperty);

            billboard.ClearValue(UserControl.HeightProperty);
            billboard.ClearValue(UserControl.WidthProperty);

            // Inserting at index 0 in reverse leaves banner, action bar and failureboard first.
            // The banner and action bar therefore claim the top and bottom edges before the
            // failureboard is laid out in the space that remains.
            dockPanel.Children.Insert(0, billboard);
            dockPanel.Children.Insert(0, actionBar);
            dockPanel.Children.Insert(0, banner);
        }

        public void ToggleHelpStrip()
        {
        }

        public void SetTitle(string titleText)
        {
            this.Title = titleText;
        }

        #endregion
    }
}
