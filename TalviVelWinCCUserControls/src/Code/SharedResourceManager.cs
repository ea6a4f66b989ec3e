using System;
using System.Windows;

namespace TalviVel.WinCC.UserControls.Code
{
    /// <summary>
    /// Puts the resources that the wizard windows and dialogs share (the wizard framework's keyed
    /// templates) into the application's resources. A native host has no WPF application, so one is
    /// made, which lives as long as the host.
    /// </summary>
    public static class SharedResourceManager
    {
        private static ResourceDictionary sharedResources;

        public static void EnsureApplicationResourcesAreLoaded()
        {
            if (Application.Current == null)
            {
                new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            }

            if (sharedResources == null)
            {
                sharedResources = new ResourceDictionary { Source = new Uri("/UI.Shared.WizardFramework;component/Themes/WizardResources.xaml", UriKind.Relative) };
            }

            if (!Application.Current.Resources.MergedDictionaries.Contains(sharedResources))
            {
                Application.Current.Resources.MergedDictionaries.Add(sharedResources);
            }
        }

        public static void UnloadApplicationResources()
        {
            if (Application.Current != null && sharedResources != null)
            {
                Application.Current.Resources.MergedDictionaries.Remove(sharedResources);
            }
        }
    }
}
