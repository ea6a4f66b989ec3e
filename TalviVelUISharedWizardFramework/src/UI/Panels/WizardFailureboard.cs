/*
 * Collects step messages into an error list and a warning list taken from the template. Each
 * message becomes a ContentControl docked to the top of its panel, so messages stack in the order
 * they were added. Its look comes from a named ControlTemplate resource. Nothing here removes
 * messages, so repeated calls keep appending.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;

namespace TalviVel.UI.Shared.WizardFramework.UI.Panels
{
	[TemplatePart(Name = "PART_ErrorHeaderBlock", Type = typeof(TextBlock))]
	[TemplatePart(Name = "PART_ErrorMessagePanel", Type = typeof(DockPanel))]
	[TemplatePart(Name = "PART_WarningHeaderBlock", Type = typeof(TextBlock))]
	[TemplatePart(Name = "PART_WarningMessagePanel", Type = typeof(DockPanel))]
	public class WizardFailureboard: Control, IWizardFailureboard
	{
		private DockPanel dpErrorPanel;
		private DockPanel dpWarningPanel;
		private TextBlock tbWarningBlock;
		static WizardFailureboard()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WizardFailureboard), new FrameworkPropertyMetadata(typeof(WizardFailureboard)));
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			dpErrorPanel = (DockPanel)base.Template.FindName("PART_ErrorMessagePanel", this);
			dpWarningPanel = (DockPanel)base.Template.FindName("PART_WarningMessagePanel", this);
			tbWarningBlock = (TextBlock)base.Template.FindName("PART_WarningHeaderBlock", this);
		}

		public void AddMessage(WizardStepMessage message)
		{
			// The content is the message text alone; the message type only picks the panel and the
			// template.
			var messageBlock = new ContentControl();
			messageBlock.Content = message.Text;
			DockPanel.SetDock(messageBlock, Dock.Top);

			// Route the message to the correct container
			switch (message.MessageType)
			{
				case WizardStepMessageType.Error:
					// In both the error and warning branches, FindResource throws when its key
					// cannot be found, so a missing template resource stops the message from being
					// added.
					if (dpErrorPanel != null)
					{
						// Set the template for an error based message 
						messageBlock.Template = (ControlTemplate)FindResource("StepPanelErrorMessage");
						dpErrorPanel.Children.Add(messageBlock);
					}
					else
					{
						LogManager.Logger.Error($"{GetType().Name} - Unable to locate the error message panel. The following supplied message could not be displayed: {message.Text}");
					}
					break;
				case WizardStepMessageType.Warning:
					if (dpWarningPanel != null)
					{
						// Set the template for a warning based message 
						messageBlock.Template = (ControlTemplate)FindResource("StepPanelWarningMessage");
						dpWarningPanel.Children.Add(messageBlock);
						// Warnings also reveal their panel and header, which the template may
						// start collapsed. Only Collapsed is changed, so a Hidden panel stays
						// hidden. The header is optional and is skipped when absent.
						if (dpWarningPanel.Visibility == Visibility.Collapsed)
						{
							dpWarningPanel.Visibility = Visibility.Visible;
						}
						if (tbWarningBlock != null && tbWarningBlock.Visibility == Visibility.Collapsed)
						{
							tbWarningBlock.Visibility = Visibility.Visible;
						}
					}
					else
					{
						LogManager.Logger.Error($"{GetType().Name} - Unable to locate the warning message panel. The following supplied message could not be displayed: {message.Text}");
					}
					break;
				case WizardStepMessageType.Information:
					// Information messages are not displayed.
					break;
				// Unknown message types are dropped without a log entry.
				default:
					break;
			}
		}

		/// <summary>
		/// Adds each message in collection order, so errors and warnings keep their relative order
		/// within each panel.
		/// </summary>
		public void AddMessages(WizardStepMessageCollection messages)
		{
			foreach (WizardStepMessage message in messages)
			{
				this.AddMessage(message);
			}
		}
	}
}
