/*
 * Shows help for the current step in a frame, taken either from an in-memory content object or
 * from a source URI. Content wins whenever it is set, and ExtraData, when present, is passed along
 * as the navigation's extra state. When both Content and Source are null, the call does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using TalviVel.UI.Shared.WizardFramework.Components;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using System.IO;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.WizardFramework.UI.Sections
{
    /// <summary>
    /// Interaction logic for HelpStrip.xaml
    /// </summary>
    public partial class WizardHelpStrip : UserControl, IWizardHelpStrip
    {
        public WizardHelpStrip()
        {
            this.InitializeComponent();
        }

        #region IHelpStrip Members

        public void Navigate(HelpInfo helpInfo)
        {
            if (helpInfo.Content != null)
            {
                if (helpInfo.ExtraData == null)
                {
                    this.helpFrame.Navigate(helpInfo.Content);
                }
                else
                {
                    this.helpFrame.Navigate(helpInfo.Content, helpInfo.ExtraData);
                }
            }
            else if(helpInfo.Source != null)
            {
                //if point to file, check if file exist or show missing tip page
                if (helpInfo.Source.IsFile && !File.Exists(helpInfo.Source.AbsolutePath))
                {
                    // A local help file that does not exist is replaced by the MissingHelpFile
                    // page and logged. The return keeps the frame from then trying to navigate to
                    // the missing path.
                    this.helpFrame.Navigate(new MissingHelpFile());
                    LogManager.Logger.Warning("Unable to locate the following help file: " + helpInfo.Source.AbsolutePath);
                    return;
                }

                if (helpInfo.ExtraData == null)
                {
                    this.helpFrame.Navigate(helpInfo.Source);
                }
                else
                {
                    this.helpFrame.Navigate(helpInfo.Source, helpInfo.ExtraData);
                }
            }
        }

        #endregion
    }
}
