/*
 * Contract each wizard page fulfils for its host. For each navigation action it gives a pair of
 * flags: one saying whether the action is allowed, the other whether its control is shown.
 * Leaving, finishing and exiting are offered to the page as CancelEventArgs hooks. Through its two
 * events the page can announce a change in what it allows, or ask to move in a Direction.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TalviVel.UI.Shared.WizardFramework.Components;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.UI.Shared.WizardFramework.UI.Windows;

namespace TalviVel.UI.Shared.WizardFramework.UI.Pages
{
    public delegate void WizardPageNavigateChangedHandler(object sender, ActionCommand command);
    public delegate void WizardPageNavigateRequestHandler(object sender, Direction direction);
    
    /// <summary>
    /// Taken by Navigating, Activating and the Navigate request event.
    /// </summary>
    public enum Direction
    {
        Forward,
        Backward
    }

    /// <summary>
    /// The value PreLoad returns to say whether a page takes part in the wizard.
    /// </summary>
    public enum WizardPageState
    {
        Exclude,
        Include,
        Unavailable
    }

    /// <summary>
    /// Extends IHelp, so every page also exposes a HelpTopicID.
    /// </summary>
    public interface IWizardPage : IHelp
    {
        event WizardPageNavigateChangedHandler CanNavigateChanged;

        event WizardPageNavigateRequestHandler Navigate;

        bool Hidden { get;}

        bool CanExit {get;}

        bool ShowExit {get;}

        bool CanFinish {get;}

        bool ShowFinish {get;}

        bool CanProceed {get;}

        bool ShowProceed {get;}

        bool CanReturn {get;}

        bool ShowReturn {get;}

        bool CanPrint { get; }

        bool ShowPrint { get; }

        bool ShowStoryboard { get; }

        /// <summary>
        /// Follows the CancelEventArgs pattern: the page sets e.Cancel to true to object to leaving
        /// in the given direction. Finishing and Exiting below work the same way.
        /// </summary>
        void Navigating(Direction direction, CancelEventArgs e);

        void Finishing(CancelEventArgs e);

        void Exiting(CancelEventArgs e);

        void Activating(Direction direction);

        void Print();

        /// <summary>
        /// Returns the page's inclusion state, and passes any step messages back through the out
        /// parameter.
        /// </summary>
        WizardPageState PreLoad(out WizardStepMessageCollection messages);

        string DisplayName { get; }

        string DisplayDescription { get; }

        /// <summary>
        /// Returns entries in the same form that IWizardActionBar.SetNavigationState accepts.
        /// </summary>
        List<NavigationInfo> GetNavigationState();

        Window ParentContainer { set; get; }

        void InitModel();
    }
}
