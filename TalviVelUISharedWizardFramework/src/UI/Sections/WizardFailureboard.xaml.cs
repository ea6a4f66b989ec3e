using System;
using System.Windows;
using System.Windows.Controls;

namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    /// <summary>
    /// Interaction logic for Failureboard.xaml
    /// </summary>
    [Obsolete("WizardFailureboard has been deprecated. Please use TalviVel.UI.Shared.WizardFramework.UI.Panels.WizardFailureboard instead.")]
    public partial class WizardFailureboard : UserControl
    {
        public WizardFailureboard()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Adds a user defined message to the display
        /// </summary>
        /// <param name="message">the text to display</param>
        public void AddMessage(object message)
        {
            ContentControl messageControl = new ContentControl();
            messageControl.Template = (ControlTemplate)this.FindResource("StepPanelErrorMessage");
            messageControl.Content = message.ToString();
            DockPanel.SetDock(messageControl, Dock.Top);

            this.dpMessages.Children.Add(messageControl);
        }

        /// <summary>
        /// Adds user defined messages to the display
        /// </summary>
        /// <param name="messages">an array of strings to display</param>
        public void AddMessages(object[] messages)
        {
            foreach (object message in messages)
            {
                // A null array throws here, and so does any null element, because AddMessage calls
                // ToString on it.
                this.AddMessage(message);
            }
        }
    }
}
