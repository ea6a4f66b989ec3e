using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.Components;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Page of the vSphere restore wizard, built by the WizardStepManager with the wizard's
    /// RestoreWizardSession, which holds every view model of the wizard.
    /// </summary>
    public class VRAWizardPage : Page, IWizardPage
    {
        protected RestoreWizardSession restoreWizardSession;

        public event WizardPageNavigateChangedHandler CanNavigateChanged;

        public event WizardPageNavigateRequestHandler Navigate;

        /// <summary>
        /// For the XAML of the pages; the step manager builds them with the session.
        /// </summary>
        public VRAWizardPage()
        {
        }

        public VRAWizardPage(IWizardSession wizardSession)
        {
            this.restoreWizardSession = (RestoreWizardSession)wizardSession;
        }

        public Window ParentContainer { get; set; }

        public void CanNavigationChanged(object sender, ActionCommand command)
        {
            if (this.CanNavigateChanged != null)
            {
                this.CanNavigateChanged(sender, command);
            }
        }

        public void NavigateDirection(object sender, Direction direction)
        {
            if (this.Navigate != null)
            {
                this.Navigate(sender, direction);
            }
        }

        public void InitModel()
        {
        }

        public virtual void Activating(Direction direction)
        {
        }

        public virtual void Navigating(Direction direction, CancelEventArgs e)
        {
        }

        public virtual void Exiting(CancelEventArgs e)
        {
        }

        public void Finishing(CancelEventArgs e)
        {
        }

        public void Print()
        {
        }

        public WizardPageState PreLoad(out WizardStepMessageCollection messages)
        {
            messages = null;
            return WizardPageState.Include;
        }

        public List<NavigationInfo> GetNavigationState()
        {
            return new List<NavigationInfo>
            {
                new NavigationInfo(ActionCommand.Back, this.CanReturn, this.ShowReturn),
                new NavigationInfo(ActionCommand.Next, this.CanProceed, this.ShowProceed),
                new NavigationInfo(ActionCommand.Finish, this.CanFinish, this.ShowFinish),
                new NavigationInfo(ActionCommand.Exit, this.CanExit, this.ShowExit),
                new NavigationInfo(ActionCommand.Print, this.CanPrint, this.ShowPrint)
            };
        }

        public virtual bool Hidden
        {
            get { return false; }
        }

        public bool CanExit
        {
            get { return true; }
        }

        public bool ShowExit
        {
            get { return true; }
        }

        public virtual bool CanFinish
        {
            get { return false; }
        }

        public virtual bool ShowFinish
        {
            get { return false; }
        }

        public virtual bool CanProceed
        {
            get { return true; }
        }

        public virtual bool ShowProceed
        {
            get { return true; }
        }

        public virtual bool CanReturn
        {
            get { return true; }
        }

        public bool ShowReturn
        {
            get { return true; }
        }

        public bool CanPrint
        {
            get { return false; }
        }

        public bool ShowPrint
        {
            get { return false; }
        }

        public bool ShowStoryboard
        {
            get { return false; }
        }

        public virtual string DisplayName
        {
            get { return this.Title; }
        }

        public virtual string DisplayDescription
        {
            get { return this.Title; }
        }

        public virtual int HelpTopicID
        {
            get { return 0; }
        }
    }
}
