/*
 * Defines a WPF Application whose constructor creates an HwndSource window from default
 * parameters.
 */
using System.Windows;
using System.Windows.Interop;

namespace TalviVel.WinCC.Bridge
{
    public class ManagedApplication : Application
    {
        public ManagedApplication()
        {
            var hwndParam = new HwndSourceParameters();
            new HwndSource(hwndParam);
        }
    }
}
