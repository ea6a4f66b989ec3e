/*
 * Confirmation window for stopping a shared process through a ProcessInformationViewModel. Yes
 * runs StopProcess with a wait cursor showing and sets DialogResult true only if StopProcess
 * reports success; cancel just closes the window. On Windows major version 6 and later the button
 * bar takes the system control colour.
 */
using System;
using System.Windows;
using System.Windows.Input;
using TalviVel.WinCC.Workflows.Code;

namespace TalviVel.WinCC.Workflows.Controls
{
    public partial class UnshareProcessConfirmation : Window
    {
        private ProcessInformationViewModel processInformationViewModel;
        private bool runningClassicWindowsOS = System.Environment.OSVersion.Version.Major < 6;

        public UnshareProcessConfirmation(ProcessInformationViewModel processInformationViewModel)
        {
            InitializeComponent();
            this.processInformationViewModel = processInformationViewModel;

            ApplyStyle();
            // Yes gets focus first, so pressing Enter confirms.
            buttonYes.Focus();
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public void ApplyStyle()
        {
            if (!runningClassicWindowsOS)
            {
                this.windowButtonBar.Background = SystemColors.ControlBrush;
            }
        }

        private void unshareButton_Click(object sender, RoutedEventArgs e)
        {
            this.Cursor = Cursors.Wait;

            // StopProcess runs on the UI thread, so the window is blocked until it returns. A
            // false result leaves DialogResult unset before the window closes.
            if (this.processInformationViewModel.StopProcess())
            {
                this.DialogResult = true;
            }

            this.Cursor = Cursors.Arrow;
            this.Close();
        }
    }
}
