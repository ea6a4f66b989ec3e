/*
 * Hosts wizard pages in the template's frame and exposes the frame's history through GoBack,
 * GoForward and CanGoBack. Navigate shows a page and copies its help topic ID into
 * ActivePageHelpTopicID, whose setter raises ActivePageHelpTopicIDPropertyChanged for listeners.
 * Every member checks for the frame first. Before the template is applied, navigation calls only
 * log errors and CanGoBack is false.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Navigation;

namespace TalviVel.UI.Shared.WizardFramework.UI.Panels
{
	[TemplatePart(Name = "PART_PageFrame", Type = typeof(Frame))]
	public class WizardBillboard : Control, IWizardBillboard
	{
		private Frame pageFrame;
		private ObservableCollection<WizardPageDefinition> definitions;
		/// <summary>
		/// Registered without metadata, so the value reads 0 until a page has been shown.
		/// </summary>
		public static DependencyProperty ActivePageHelpTopicIDProperty = DependencyProperty.Register("ActivePageHelpTopicID", typeof(int), typeof(WizardBillboard));

		static WizardBillboard()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WizardBillboard), new FrameworkPropertyMetadata(typeof(WizardBillboard)));
		}

		private void OnPageFrameNavigated(object sender, NavigationEventArgs e)
		{
			var page = e.Content as IWizardPage;
			if (page != null && page.HelpTopicID != this.ActivePageHelpTopicID)
			{
				this.ActivePageHelpTopicID = page.HelpTopicID;
			}
		}

		private void OnSuppressedCommand(object sender, ExecutedRoutedEventArgs args)
		{
			// This event handler simply prevents changes to the naviation history.
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			pageFrame = (Frame)base.Template.FindName("PART_PageFrame", this);
			if (pageFrame != null)
			{
				// Supress browse back and forward commands
				pageFrame.CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseBack, new ExecutedRoutedEventHandler(OnSuppressedCommand)));
				pageFrame.CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseForward, new ExecutedRoutedEventHandler(OnSuppressedCommand)));
				pageFrame.Navigated += OnPageFrameNavigated;
			}
		}

		/// <summary>
		/// wizardPage must not be null, since both branches read from it. The help topic ID is set
		/// right after the frame is asked to navigate, without waiting for the navigation to
		/// finish.
		/// </summary>
		public void Navigate(IWizardPage wizardPage)
		{
			// Display the speicfied page
			if (pageFrame != null)
			{
				pageFrame.Navigate(wizardPage);
				this.ActivePageHelpTopicID = wizardPage.HelpTopicID;
			}
			else
			{
				LogManager.Logger.Error($"{GetType().Name} - Unable to display the {wizardPage.DisplayName} wizard step. The page frame does not exist in the current template.");
			}
		}

		/// <summary>
		/// Goes through the NavigationService directly, not through the BrowseBack command, and
		/// does nothing when the history is empty.
		/// </summary>
		public void GoBack()
		{
			if (pageFrame != null)
			{
				if (pageFrame.NavigationService.CanGoBack) pageFrame.NavigationService.GoBack();
			}
			else
			{
				LogManager.Logger.Error($"{GetType().Name} - Unable to navigate backwards. The page frame does not exist in the current template.");
			}
		}

		public void GoForward()
		{
			if (pageFrame != null)
			{
				if (pageFrame.NavigationService.CanGoForward) pageFrame.NavigationService.GoForward();
			}
			else
			{
				LogManager.Logger.Error($"{GetType().Name} - Unable to navigate forward. The page frame does not exist in the current template.");
			}
		}

		/// <summary>
		/// Created on first read, and the same collection is returned afterward, so callers fill it
		/// in place.
		/// </summary>
		public ObservableCollection<WizardPageDefinition> PageDefinitions
		{
			get
			{
				if (definitions == null)
				{
					definitions = new ObservableCollection<WizardPageDefinition>();
				}
				return definitions;
			}
		}

		public bool CanGoBack
		{
			get
			{
				var result = ((pageFrame != null) && pageFrame.NavigationService.CanGoBack);
				return result;
			}
		}

		public int ActivePageHelpTopicID
		{
			get
			{
				return (int)GetValue(ActivePageHelpTopicIDProperty);
			}
			// The event is raised here on every set, even when the value is unchanged. Writes that
			// reach the property by binding or style skip this setter and raise nothing.
			set
			{
				SetValue(ActivePageHelpTopicIDProperty, value);
				this.OnPropertyChanged(EventArgs.Empty);				
			}
		}

		public event EventHandler ActivePageHelpTopicIDPropertyChanged;
		protected virtual void OnPropertyChanged(EventArgs e)
		{
			if (this.ActivePageHelpTopicIDPropertyChanged!= null)
			{
				this.ActivePageHelpTopicIDPropertyChanged(this, e);
			}
		}
	}
}
