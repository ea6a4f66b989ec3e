using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;

namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    /// <summary>
    /// Interaction logic for Storyboard.xaml
    /// </summary>
    public partial class WizardStoryboard : UserControl, IWizardStoryboard
    {
        public WizardStoryboard()
        {
            this.InitializeComponent();
        }

        #region IWizardStoryboard Members

        /// <summary>
        /// Rebuilds the list from scratch, one templated item per page in page order, then adds a
        /// final empty bottom-docked child that takes the leftover space so the items stay packed
        /// at the top.
        /// </summary>
        public void SetSteps(List<IWizardPage> pages)
        {
            this.spSteps.Children.Clear();

            ContentControl uiElement;
            foreach (IWizardPage page in pages)
            {
                ContentControl contentControl = new ContentControl();
                contentControl.Template = (ControlTemplate)this.FindResource("StoryboardItem");
                contentControl.Content = page.DisplayName;
                DockPanel.SetDock(contentControl, Dock.Top);
                this.spSteps.Children.Add(contentControl);
            }

            uiElement = new ContentControl();
            DockPanel.SetDock(uiElement, Dock.Bottom);
            this.spSteps.Children.Add(uiElement);
        }

        /// <summary>
        /// Items before the index are marked completed, the item at the index current, and the rest
        /// pending. For example, index 2 of 4 steps gives completed, completed, current, pending.
        /// The trailing empty filler child is skipped, so it never gets a step template.
        /// </summary>
        public void SetCurrentStep(int currentIndex)
        {
            for (int i = 0; i < this.spSteps.Children.Count - 1; i++)
            {
                if (i < currentIndex)
                    ((ContentControl)this.spSteps.Children[i]).Template = (ControlTemplate)this.FindResource("CompletedStoryboardItem");
                else if (i == currentIndex)
                    ((ContentControl)this.spSteps.Children[i]).Template = (ControlTemplate)this.FindResource("CurrentStoryboardItem");
                else
                    ((ContentControl)this.spSteps.Children[i]).Template = (ControlTemplate)this.FindResource("StoryboardItem");
            }
        }

        #endregion
    }
}
