/*
 * Turns clicks on the seven template buttons into one Click event that carries an ActionCommand,
 * and lets callers enable, show or hide each button and relabel Finish. OnApplyTemplate must run
 * before the setters do anything. It looks up each named part, hooks the part's Click to
 * OnButtonClick and keeps the reference, and every setter skips a button whose reference is still
 * null. OnButtonClick maps a click back to a command from the button's Name, so the template's
 * x:Name values are the only link between a button and its command.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.WizardFramework.Components;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;

namespace TalviVel.UI.Shared.WizardFramework.UI.Panels
{
	[TemplatePart(Name = "PART_BackButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_ExitButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_FinishButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_HelpButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_NextButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_PrintButton", Type = typeof(Button))]
	[TemplatePart(Name = "PART_LogsButton", Type = typeof(Button))]
	public class WizardActionBar: Control, IWizardActionBar
	{
		private Button btnBack;
		private Button btnExit;
		private Button btnFinish;
		private Button btnHelp;
		private Button btnLogs;
		private Button btnNext;
		private Button btnPrint;
		static WizardActionBar()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WizardActionBar), new FrameworkPropertyMetadata(typeof(WizardActionBar)));
		}

		/// <summary>
		/// Returns null when the template has no element of that name, and the caller stores that
		/// null. An element of that name that is not a Button makes the cast throw.
		/// </summary>
		private Button RegisterButtonClick(string buttonName)
		{
			var result = (Button)base.Template.FindName(buttonName, this);
			if (result != null)
			{
				result.Click += OnButtonClick;
			}
			else
			{
				LogManager.Logger.Trace($"{GetType()} - Unable to register the {buttonName } button's Click event as the button has not been included in the template being applyed to the control.");
			}
			return result;
		}

		public event WizardActionBarClickHandler Click;
		/// <summary>
		/// Dispatches on the sender's Name, not on the stored fields, so a button is recognised
		/// only if its x:Name exactly matches one of the PART_ strings. With no subscriber the
		/// click is dropped without logging.
		/// </summary>
		private void OnButtonClick(object sender, RoutedEventArgs e)
		{
			if ((Click != null) && (sender is Button))
				switch (((Button)sender).Name)
				{
					case "PART_BackButton":
						Click(this, ActionCommand.Back);
						break;
					case "PART_ExitButton":
						Click(this, ActionCommand.Exit);
						break;
					case "PART_FinishButton":
						Click(this, ActionCommand.Finish);
						break;
					case "PART_HelpButton":
						Click(this, ActionCommand.Help);
						break;
					case "PART_LogsButton":
						Click(this, ActionCommand.Logs);
						break;
					case "PART_NextButton":
						Click(this, ActionCommand.Next);
						break;
					case "PART_PrintButton":
						Click(this, ActionCommand.Print);
						break;
					default:
						LogManager.Logger.Error(string.Format("{0} - An unknown button ({1}) has raised a click event. No action has been taken.", this.GetType().Name, ((Button)sender).Name));
						break;
				}
		}

		/// <summary>
		/// Each lookup replaces the field's previous value. After a template change, a part missing
		/// from the new template leaves its field null, and its setters then do nothing.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			btnBack = RegisterButtonClick("PART_BackButton");
			btnExit = RegisterButtonClick("PART_ExitButton");
			btnFinish = RegisterButtonClick("PART_FinishButton");
			btnHelp = RegisterButtonClick("PART_HelpButton");
			btnLogs = RegisterButtonClick("PART_LogsButton");
			btnNext = RegisterButtonClick("PART_NextButton");
			btnPrint = RegisterButtonClick("PART_PrintButton");
		}

		/// <summary>
		/// Visible false collapses the button so it takes no layout space, rather than only hiding
		/// it. For example, Next with Enabled false and Visible true stays on screen greyed out.
		/// Commands with no matching button, and buttons absent from the template, are ignored.
		/// </summary>
		public void SetEnabledState(NavigationInfo navigationState)
		{
			switch (navigationState.ActionCommand)
			{
				case ActionCommand.Back:
					if (btnBack != null)
					{
						btnBack.IsEnabled = navigationState.Enabled;
						btnBack.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
					}
					break;
				case ActionCommand.Exit:
					if (btnExit != null)
					{
						btnExit.IsEnabled = navigationState.Enabled;
						btnExit.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
					}
					break;
				case ActionCommand.Finish:
					if (btnFinish != null)
					{
						btnFinish.IsEnabled = navigationState.Enabled;
						btnFinish.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
					}
					break;
				case ActionCommand.Help:
					if (btnHelp != null)
					{
						btnHelp.IsEnabled = navigationState.Enabled;
						btnHelp.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
					}
					break;
				case ActionCommand.Next:
					if (btnNext != null)
					{
						btnNext.IsEnabled = navigationState.Enabled;
						btnNext.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
					}
					break;
				case ActionCommand.Print:
					if (btnPrint != null)
					{
						btnPrint.IsEnabled = navigationState.Enabled;
						btnPrint.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
					}
					break;
				case ActionCommand.Logs:
					if (btnLogs != null)
					{
						btnLogs.IsEnabled = navigationState.Enabled;
						btnLogs.Visibility = navigationState.Visible ? Visibility.Visible : Visibility.Collapsed;
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Applies entries in list order, so if two entries name the same command the later one
		/// wins. The list itself must not be null.
		/// </summary>
		public void SetNavigationState(List<NavigationInfo> navigationStates)
		{
			foreach (NavigationInfo navState in navigationStates)
			{
				SetEnabledState(navState);
			}
		}

		/// <summary>
		/// Overwrites whatever content the template gave the Finish button. If called before the
		/// template is applied, it has no effect.
		/// </summary>
		public void SetFinishButtonText(string buttonText)
		{
			if (btnFinish != null)
			{
				btnFinish.Content = buttonText;
			}
		}
	}
}
