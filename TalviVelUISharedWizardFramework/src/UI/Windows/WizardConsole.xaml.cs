/*
 * Builds the main wizard window by placing the supplied section controls into its layout: banner
 * on top, action bar at the bottom, storyboard on the left, and billboard in row 0 of a grid.
 * Sections are recognised by the interface they implement, so their order in the list does not
 * matter.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;

namespace TalviVel.UI.Shared.WizardFramework.UI.Windows
{
    /// <summary>
    /// Interaction logic for WizardConsole.xaml
    /// </summary>
    public partial class WizardConsole : Window, IWizardWindow
    {
        public WizardConsole()
        {
            this.InitializeComponent();
        }

        #region IWizardWindow Members

        public void AddSections(List<UserControl> sections)
        {
            UserControl actionBar = null;
            UserControl banner = null;
            UserControl billboard = null;
            UserControl storyboard = null;

            // The else-if chain gives each section one role, checked in this order. If two
            // sections share a role, the later one is used; a missing role leaves a null that
            // makes the SetDock calls below throw.
            foreach (UserControl section in sections)
            {
                if (section is IWizardActionBar)
                {
                    actionBar = section;
                }
                else if (section is IWizardBanner)
                {
                    banner = section;
                }
                else if (section is IWizardBillboard)
                {
                    billboard = section;
                }
                else if (section is IWizardStoryboard)
                {
                    storyboard = section;
                }
            }

            DockPanel.SetDock(banner, Dock.Top);
            DockPanel.SetDock(actionBar, Dock.Bottom);

            DockPanel.SetDock(storyboard, Dock.Left);
            Grid.SetRow(billboard, 0);

            // Clearing the local sizes lets each section stretch to fill its docked edge or grid
            // cell.
            banner.ClearValue(UserControl.WidthProperty);
            actionBar.ClearValue(UserControl.WidthProperty);

            storyboard.ClearValue(UserControl.HeightProperty);
            billboard.ClearValue(UserControl.HeightProperty);
            billboard.ClearValue(UserControl.WidthProperty);

            // Each insert goes to the front, so the final order is banner, action bar, storyboard,
            // then the existing children. DockPanel docks children in order, so the banner and
            // action bar take the full width before the storyboard claims the left.
            dockPanel.Children.Insert(0, storyboard);
            dockPanel.Children.Insert(0, actionBar);
            dockPanel.Children.Insert(0, banner);
            gridStoryboard.Children.Insert(0, billboard);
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
