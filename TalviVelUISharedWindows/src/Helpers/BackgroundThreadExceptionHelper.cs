using System;
using System.Windows;
using System.Windows.Threading;

namespace TalviVel.UI.Shared.Windows.Helpers
{
    public class BackgroundThreadExceptionHelper
    {
        public static void RelayExceptionToUIThread(Exception ex)
        {
            if (Application.Current == null)
            {
                return;
            }

            if (Application.Current.Dispatcher == null)
            {
                return;
            }

            // Determine whether we need to marshal the exception.
            if (Application.Current.Dispatcher.CheckAccess() == false)
            {
                Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal,
                                                      new Action<Exception>(WorkerThreadException), ex);
            }
            else
            {
                // This should throw
                throw ex;
            }
        }

        public static void WorkerThreadException(Exception ex)
        {
            // Throw a new exception, and set the old exception as its InnerException
            var ex2 = new Exception("Exception in background thread!", ex);

            // Throw the new exception, since we are on the right thread - this will throw a TargetInvocationException
            throw ex2;
        }
    }
}
