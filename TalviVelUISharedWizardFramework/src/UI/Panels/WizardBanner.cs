/*
 * Shows a title and a description in two text blocks found in the control template. Each setter
 * writes its text only when its block exists; otherwise it logs a trace containing the text. Calls
 * made before the template is applied are therefore lost, not replayed later.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.WizardFramework.UI.Panels
{
	[TemplatePart(Name = "PART_TitleBlock", Type = typeof(TextBlock))]
	[TemplatePart(Name = "PART_DescriptionBlock", Type = typeof(TextBlock))]
	public class WizardBanner: Control, IWizardBanner
	{
		private TextBlock tbTitle;
		private TextBlock tbDescription;
		static WizardBanner()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WizardBanner), new FrameworkPropertyMetadata(typeof(WizardBanner)));
		}

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// A part of either name that is not a TextBlock makes this cast throw.
			tbTitle = (TextBlock)base.Template.FindName("PART_TitleBlock", this);
			tbDescription = (TextBlock)base.Template.FindName("PART_DescriptionBlock", this);
		}

		public void SetDescription(string text)
		{
			if (tbDescription != null)
			{
				tbDescription.Text = text;
			}
			else
			{
				LogManager.Logger.Trace($"{GetType().Name} - Unable to display the descriptive text '{text}'. The description text block does not exist in the current template.");
			}
		}

		public void SetTitle(string text)
		{
			if (tbTitle != null)
			{
				tbTitle.Text = text;
			}
			else
			{
				LogManager.Logger.Trace($"{GetType().Name} - Unable to display the title text '{text}'. The title text block does not exist in the current template.");
			}
		}

		public void SetProductName(string text)
		{
		}
	}
}
