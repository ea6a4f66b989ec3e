using System;
using System.ComponentModel;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Base of the wizard view models: property change notification, and errors caught on a
    /// loading thread handed to the page through ExceptionCaught.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<ViewModelEventArgs> ExceptionCaught;

        public ViewModelBase()
        {
        }

        public ViewModelBase(WinCCWizardModel parentModel)
        {
            this.ParentModel = parentModel;
        }

        /// <summary>
        /// The model of the WinCC wizard this view model belongs to; null in the vSphere wizard.
        /// </summary>
        public WinCCWizardModel ParentModel { get; private set; }

        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void OnExceptionCaught(Exception exception)
        {
            if (this.ExceptionCaught != null)
            {
                this.ExceptionCaught(this, new ViewModelEventArgs(exception));
            }
        }
    }

    public class ViewModelEventArgs : EventArgs
    {
        public ViewModelEventArgs(Exception exception)
        {
            this.ViewModelException = exception;
        }

        public Exception ViewModelException { get; private set; }

        public string Message
        {
            get { return this.ViewModelException.Message; }
        }
    }
}
