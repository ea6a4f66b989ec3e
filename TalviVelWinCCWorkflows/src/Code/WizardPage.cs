using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.Components;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Page of the WinCC wizard. Its view model is kept in the wizard model's ViewModels under the
    /// view model's type name, so pages of one type share it and a model reset there makes the
    /// page build a new one on its next activation.
    /// </summary>
    public class WizardPage<TViewModel> : Page, IWizardPage where TViewModel : ViewModelBase
    {
        protected bool canProceed = true;

        private TViewModel subscribedModel;

        public event WizardPageNavigateChangedHandler CanNavigateChanged;

        public event WizardPageNavigateRequestHandler Navigate;

        public Window ParentContainer { get; set; }

        public string ModelName
        {
            get { return typeof(TViewModel).Name; }
        }

        public TViewModel Model
        {
            get
            {
                // Null until the page is placed in its wizard.
                WinCCWizard wizard = this.ParentContainer as WinCCWizard;
                ViewModelBase model = null;
                if (wizard != null)
                {
                    wizard.Model.ViewModels.TryGetValue(this.ModelName, out model);
                }
                return (TViewModel)model;
            }
        }

        public virtual void InitModel()
        {
            this.InitModel(this.Model == null);
        }

        /// <summary>
        /// Builds a new view model for the wizard model when createModel is set, then binds the
        /// page to the current one.
        /// </summary>
        public void InitModel(bool createModel)
        {
            WinCCWizardModel parentModel = (this.ParentContainer as WinCCWizard).Model;
            if (createModel)
            {
                parentModel.ViewModels[this.ModelName] = (TViewModel)Activator.CreateInstance(typeof(TViewModel), parentModel);
            }
            if (this.subscribedModel != this.Model)
            {
                if (this.subscribedModel != null)
                {
                    this.subscribedModel.PropertyChanged -= this.PropertyChanged;
                }
                this.subscribedModel = this.Model;
                this.subscribedModel.PropertyChanged += this.PropertyChanged;
            }
            this.DataContext = this.Model;
        }

        public virtual void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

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

        public virtual void OnNavigating(Direction direction, CancelEventArgs e)
        {
        }

        public virtual void OnActivating(Direction direction)
        {
        }

        public virtual void OnActivated(Direction direction)
        {
        }

        public void Navigating(Direction direction, CancelEventArgs e)
        {
            this.OnNavigating(direction, e);
        }

        /// <summary>
        /// OnActivated runs once the page is shown, so a page may load its data or pass the wizard
        /// on from there.
        /// </summary>
        public void Activating(Direction direction)
        {
            this.InitModel();
            this.OnActivating(direction);
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action<Direction>(this.OnActivated), direction);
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

        public virtual bool CanExit
        {
            get { return true; }
        }

        public virtual bool ShowExit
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
            get { return this.canProceed; }
        }

        public virtual bool ShowProceed
        {
            get { return true; }
        }

        public virtual bool CanReturn
        {
            get { return true; }
        }

        public virtual bool ShowReturn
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
