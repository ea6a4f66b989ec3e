using System;
using System.ComponentModel;
using System.Windows;
using TalviVel.UI.Shared.Business;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.WinCC.Workflows.Controls;

namespace TalviVel.WinCC.Workflows
{
    /// <summary>
    /// Shows the progress of an agent process until it ends, and lets the user stop it.
    /// </summary>
    public partial class ProcessProgressMonitor : Window
    {
        private ProcessInformationViewModel model;

        public ProcessProgressMonitor(IAgentFactory agentFactory, Uri agentUri, int processId)
        {
            InitializeComponent();
            this.model = new ProcessInformationViewModel(agentFactory.GetDirectAgent(agentUri), processId);
            this.DataContext = this.model;
            this.model.StartMonitoring();
        }

        /// <summary>
        /// Builds and closes an invisible instance, so XAML parsing and JIT costs are paid before
        /// the real monitor opens.
        /// </summary>
        private ProcessProgressMonitor()
        {
            InitializeComponent();
            this.Opacity = 0;
            this.Close();
        }

        public static void PreJitCompile()
        {
            new ProcessProgressMonitor();
        }

        private void buttonStop_Click(object sender, RoutedEventArgs e)
        {
            UnshareProcessConfirmation confirmation = new UnshareProcessConfirmation(this.model);
            confirmation.Owner = this;
            confirmation.ShowDialog();
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// However the monitor is closed, it was opened: ShowDialog answers true.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (this.model != null)
            {
                this.DialogResult = true;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (this.model != null)
            {
                this.model.StopMonitoring();
            }
        }
    }
}
