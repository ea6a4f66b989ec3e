/*
 * Lists wizard steps as a vertical stack of ContentControls and marks progress by swapping each
 * item's template. SetSteps must run first to build the items; SetCurrentStep then restyles them
 * by position.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;

namespace TalviVel.UI.Shared.WizardFramework.UI.Panels
{
	[TemplatePart(Name = "PART_StepPanel", Type = typeof(DockPanel))]
	public class WizardStoryboard : Control , IWizardStoryboard
	{
		private DockPanel dpSteps;
		static WizardStoryboard()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WizardStoryboard), new FrameworkPropertyMetadata(typeof(WizardStoryboard)));
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			dpSteps = (DockPanel)base.Template.FindName("PART_StepPanel", this);
		}

		public void SetSteps(List<IWizardPage> pages)
		{
			if (dpSteps != null)
			{
				dpSteps.Children.Clear();

				foreach (IWizardPage page in pages)
				{
					ContentControl lbi = new ContentControl();
					lbi.Template = (ControlTemplate)TryFindResource("StoryboardItem");
					lbi.Content = page.DisplayName;
					DockPanel.SetDock(lbi, Dock.Top);
					dpSteps.Children.Add(lbi);
				}
				// Added last and docked to the bottom. When the panel fills its last child, the
				// spare space goes to this empty item instead of stretching the final step.
				ContentControl spacer = new ContentControl();
				DockPanel.SetDock(spacer, Dock.Bottom);
				dpSteps.Children.Add(spacer);
			}
		}

		public void SetCurrentStep(int currentIndex)
		{
			if (dpSteps != null)
			{
				// Loops over every step child, skipping the trailing spacer, and treats currentIndex as
				// zero-based in page order. With three pages there are four children: index 1
				// marks child 0 completed, child 1 current, and child 2 plain; the spacer is left
				// untouched. An index of 3 or more marks all steps completed.
				for(int i = 0; i < dpSteps.Children.Count - 1; i++)
				{
					if (i < currentIndex)
					{
						// Set the item to completed
						((ContentControl)dpSteps.Children[i]).Template = (ControlTemplate)(ControlTemplate)TryFindResource("CompletedStoryboardItem");
					}
					else if (i == currentIndex)
					{
						// Set the item to current
						((ContentControl)dpSteps.Children[i]).Template = (ControlTemplate)(ControlTemplate)TryFindResource("CurrentStoryboardItem");
					}
					else {
						// Reset the item
						((ContentControl)dpSteps.Children[i]).Template = (ControlTemplate)(ControlTemplate)TryFindResource("StoryboardItem");
					}
				}
			}
		}
	}
}
