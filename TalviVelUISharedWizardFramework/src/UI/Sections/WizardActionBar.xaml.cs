/*
 * Hosts the wizard's navigation buttons and an extra functions menu, and turns user input into
 * Click events that carry an ActionCommand. OnButtonClick maps each button press to a command by
 * the button's name and raises it through OnClick. The wizard drives the buttons back through
 * SetNavigationState, which passes each NavigationInfo to SetEnabledState. SetDebugMenu must run
 * before the menu handlers do anything, because it sets the flag they check and fills the step
 * submenu whose item positions become step indexes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using TalviVel.UI.Shared.WizardFramework.Components;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using System.Diagnostics;
using System.IO;

namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    /// <summary>
    /// Interaction logic for ActionBar.xaml
    /// </summary>
    public partial class WizardActionBar : UserControl, IWizardActionBar
    {
        /// <summary>
        /// Only SetDebugMenu sets this; until then the reset, step and folder menu handlers return
        /// without acting.
        /// </summary>
        bool extFuncMenuEnabled;

        public event WizardActionBarClickHandler Click;

        public WizardActionBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every button shares this handler, and the Name given in the XAML picks the command. A
        /// button whose name has no case here has its clicks dropped, and so do senders that are
        /// not Buttons.
        /// </summary>
        private void OnButtonClick(object sender, RoutedEventArgs e)
        {
            if (Click != null && sender is Button)
            {
                string buttonName = ((Button)sender).Name;

                switch (buttonName)
                {
                    case "btnBack": { OnClick(ActionCommand.Back); break; }
                    case "btnExit": { OnClick(ActionCommand.Exit); break; }
                    case "btnFinish": { OnClick(ActionCommand.Finish); break; }
                    case "btnHelp": { OnClick(ActionCommand.Help); break; }
                    case "btnNext": { OnClick(ActionCommand.Next); break; }
                    case "btnPrint": { OnClick(ActionCommand.Print); break; }
                    case "btnLogs": { OnClick(ActionCommand.Logs); break; }
                }
            }
        }

        /// <summary>
        /// Raises Click with the command only; with no subscriber the click is dropped.
        /// </summary>
        private void OnClick(ActionCommand action)
        {
            if (Click != null)
            {
                Click(this, action);
            }
        }

        #region IWizardActionBar Members

        /// <summary>
        /// Enabled and Visible are applied independently. An invisible button is Collapsed, so it
        /// gives up its layout space instead of leaving a gap. Commands with no case here, such as
        /// Custom, change nothing.
        /// </summary>
        public void SetEnabledState(NavigationInfo navigationState)
        {
            switch (navigationState.ActionCommand)
            {
                case ActionCommand.Back:
                    {
                        this.btnBack.IsEnabled = navigationState.Enabled;
                        this.btnBack.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    }
                case ActionCommand.Exit:
                    {
                        this.btnExit.IsEnabled = navigationState.Enabled;
                        this.btnExit.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    }
                case ActionCommand.Finish:
                    {
                        this.btnFinish.IsEnabled = navigationState.Enabled;
                        this.btnFinish.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    }
                case ActionCommand.Help:
                    {
                        this.btnHelp.IsEnabled = navigationState.Enabled;
                        this.btnHelp.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    }
                case ActionCommand.Next:
                    {
                        this.btnNext.IsEnabled = navigationState.Enabled;
                        this.btnNext.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    }
                case ActionCommand.Print:
                    {
                        this.btnPrint.IsEnabled = navigationState.Enabled;
                        this.btnPrint.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    }
                case ActionCommand.Logs:
                    {
                        this.btnLogs.IsEnabled = navigationState.Enabled;
                        this.btnLogs.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    }
            }
        }

        /// <summary>
        /// Entries are applied in list order, so if a command appears twice the later entry wins.
        /// </summary>
        public void SetNavigationState(List<NavigationInfo> navigationStates)
        {
            foreach (NavigationInfo navigationState in navigationStates)
            {
                SetEnabledState(navigationState);
            }
        }

        #endregion

        #region IWizardFunction Members

        /// <summary>
        /// Adds one submenu item per page in list order and never clears miSteps, so a second call
        /// appends a second set of items.
        /// </summary>
        public void SetDebugMenu(List<IWizardPage> pages)
        {
            this.extFuncMenuEnabled = true;
            this.ExtFuncMenu.IsEnabled = true;

            TalviVel.UI.Shared.WizardFramework.UI.Pages.IWizardPage page;

            for (int i = 0; i < pages.Count; i++)
            {
                page = pages[i];
                MenuItem menuItem = new MenuItem();
                menuItem.Header = page.DisplayName;

                // All items share one handler, which works out the chosen step from the item's
                // position rather than from the page.
                menuItem.Click += new RoutedEventHandler(this.OnSetStepMenuClick);
                this.miSteps.Items.Add(menuItem);
            }
        }

        #endregion

        private void OnResetWizardMenuClick(object sender, RoutedEventArgs e)
        {
            if (this.extFuncMenuEnabled && this.Click != null)
            {
                this.Click(this, ActionCommand.Custom, "ResetWizard");
            }
        }

        /// <summary>
        /// Sends the clicked item's position in miSteps as the step index. It matches the page
        /// index only if miSteps was empty before SetDebugMenu ran; for example, with pages A, B
        /// and C, clicking B reports 1.
        /// </summary>
        private void OnSetStepMenuClick(object sender, RoutedEventArgs e)
        {
            if (this.extFuncMenuEnabled && this.Click != null)
            {
                this.Click(this, ActionCommand.Custom, "SetWizardStep", this.miSteps.Items.IndexOf(sender));
            }
        }

        /// <summary>
        /// Unlike the other menu handlers, this one needs no Click subscriber because it acts on
        /// its own.
        /// </summary>
        private void OnOpenFolderMenuClick(object sender, RoutedEventArgs e)
        {
            if (this.extFuncMenuEnabled)
            {
                try
                {
                    // Opens the Talvivel\Wizards folder under the machine-wide application data
                    // folder. Any failure, such as a missing folder, is shown in a message box
                    // instead of being thrown.
                    Process.Start(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Talvivel\Wizards"));
                }
                catch(Exception ex)
                {
                    // The message box caption is the product name from the running executable's
                    // version resource.
                    MessageBox.Show(ex.Message, Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductName);
                }
            }
        }
    }
}
