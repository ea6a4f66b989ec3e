/*
 * Drives a WPF wizard hosted in a WinCCWizard window. When the container's Loaded event fires, it
 * walks the visual tree to find the action bar, banner, billboard, failureboard and storyboard. It
 * then builds the page list from the billboard's definitions for the MainPath path and shows the
 * saved last step or the first page. Action bar clicks and page Navigate events both go through
 * Navigate, which skips hidden pages; NotifySections then updates the panels and records the page
 * type in the model's LastStep. The pages' Navigating, Exiting and Finishing hooks can cancel
 * moves, exit and finish, and Closing uses the finished and session-ending flags to decide whether
 * to prompt before a close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.WinCC.Workflows.Code;

namespace TalviVel.WinCC.Workflows.Code
{
    public class WizardNavigator : IDisposable
    {
        /// <summary>
        /// Set only when the current page lets Finish through; Closing and the session-end handler
        /// then skip their prompt and warning.
        /// </summary>
        bool wizardFinished;
        /// <summary>
        /// Guards InitializeWizard so a later call or Loaded event does not rebuild the pages; it
        /// is set after failure as well as success.
        /// </summary>
        bool wizardInitialized;
        /// <summary>
        /// When true, Closing does nothing, so a wizard that failed to start closes without prompts
        /// or saving LastStep.
        /// </summary>
        bool wizardInitFailed;
        /// <summary>
        /// Set on logoff or shutdown so Closing saves LastStep without asking the page or the user.
        /// </summary>
        bool sessionEnding;

        /// <summary>
        /// Index into wizardPages, not into the billboard's definitions. Excluded pages take no
        /// slot, so it matches the step numbering given to the storyboard.
        /// </summary>
        int wizardPageIndex;
        /// <summary>
        /// Only page definitions whose Path equals this name are loaded; the constructor sets it to
        /// MainPath.
        /// </summary>
        string wizardPathName = string.Empty;

        /// <summary>
        /// Panels found by LoadWizardPanels; any may stay null, and only the billboard is required
        /// for pages to load.
        /// </summary>
        IWizardActionBar wizardActionBar;
        IWizardBanner wizardBanner;
        IWizardBillboard wizardBillboard;
        IWizardStoryboard wizardStoryboard;
        IWizardFailureboard wizardFailureboard;

        /// <summary>
        /// Cast to WinCCWizard for the model and to Window for the pages, so the container must be
        /// both.
        /// </summary>
        FrameworkElement parentContainer;

        /// <summary>
        /// Null until LoadWizardPages finds definitions; it then holds only pages whose pre-load
        /// returned Include.
        /// </summary>
        List<IWizardPage> wizardPages;
        /// <summary>
        /// Collects user-facing errors and the non-ignored pre-load messages. It is created anew at
        /// the start of InitializeWizard and handed to InitializationFailed.
        /// </summary>
        WizardStepMessageCollection initMessages;

        public event InitializationEventHandler InitializationStarted;
        public event InitializationEventHandler InitializationComplete;
        public event InitializationMessageEventHandler InitializationFailed;
        public event InitializationProgressEventHandler InitializationProgressChanged;
        public event EventHandler Exit;
        public event EventHandler Finish;

        /// <summary>
        /// Initialization waits for the container's Loaded event, since the panels are found by
        /// walking its visual tree.
        /// </summary>
        public WizardNavigator(FrameworkElement wizardContainer, WinCCWizardModel model)
        {
            wizardPathName = "MainPath";
            parentContainer = wizardContainer;
            parentContainer.Loaded += OnParentContainerLoaded;
            if (Application.Current != null)
            {
                // Application.Current is null when no WPF Application object exists, in which case
                // session-end tracking is not hooked.
                Application.Current.SessionEnding += OnCurrentSessionEnding;
            }
        }

        /// <summary>
        /// Moves to the nearest page in the given direction that is not Hidden; the current page
        /// may veto the move by setting Cancel. If every page that way is hidden, the index returns
        /// to the page it started from, so it never ends on a hidden page.
        /// </summary>
        void Navigate(Direction direction)
        {
            CancelEventArgs args = new CancelEventArgs();
            int startIndex = wizardPageIndex;

            // The current page gets the first chance to cancel; when it does, the index stays, and
            // no section or page is notified.
            wizardPages[wizardPageIndex].Navigating(direction, args);

            if (!args.Cancel)
            {
                switch (direction)
                {
                    //Forward
                    case Direction.Forward:
                        // Steps past hidden pages until one is visible, shows it on the billboard
                        // and stops. From index 1 of four pages with page 2 hidden, the loop lands
                        // on 3.
                        while (wizardPageIndex < wizardPages.Count - 1)
                        {
                            wizardPageIndex++;
                            if (!wizardPages[wizardPageIndex].Hidden)
                            {
                                LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
                                LogManager.Logger.Trace("----");
                                LogManager.Logger.Trace(string.Format("---- {0} Step", wizardPages[wizardPageIndex].DisplayName));
                                LogManager.Logger.Trace("----");
                                LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
                                LogManager.Logger.Trace(string.Format("{0} - The {1} step was loaded as a result of forward navigation.", this.GetType().Name, wizardPages[wizardPageIndex].DisplayName));
                                wizardBillboard.Navigate(wizardPages[wizardPageIndex]);
                                break;
                            }
                        }
                        break;
                    //Backward
                    case Direction.Backward:
                        // Same search toward index 0; at index 0 the loop body never runs and the
                        // index stays put.
                        while (wizardPageIndex > 0)
                        {
                            wizardPageIndex--;
                            if (!wizardPages[wizardPageIndex].Hidden)
                            {
                                LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
                                LogManager.Logger.Trace("----");
                                LogManager.Logger.Trace(string.Format("---- {0} Step", wizardPages[wizardPageIndex].DisplayName));
                                LogManager.Logger.Trace("----");
                                LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
                                LogManager.Logger.Trace(string.Format("{0} - The {1} step was loaded as a result of backward navigation.", this.GetType().Name, wizardPages[wizardPageIndex].DisplayName));
                                wizardBillboard.Navigate(wizardPages[wizardPageIndex]);
                                break;
                            }
                        }
                        break;
                }

                // True only when the search ran onto a hidden page at the end of the list without
                // finding a visible one, so the billboard was never told to change.
                if (wizardPages[wizardPageIndex].Hidden)
                {
                    wizardPageIndex = startIndex;
                }

                //Notify changes to sections
                NotifySections(direction);
            }
        }

        /// <summary>
        /// Pushes the current page's state to whichever panels exist, calls the page's Activating,
        /// and stores its full type name as LastStep. It runs even when no move happened, such as
        /// Next on the last visible page, so Activating can fire again for the same page.
        /// </summary>
        void NotifySections(Direction direction)
        {
            if (wizardActionBar != null)
            {
                wizardActionBar.SetNavigationState(wizardPages[wizardPageIndex].GetNavigationState());
            }
            if (wizardStoryboard != null)
            {
                wizardStoryboard.SetCurrentStep(wizardPageIndex);
            }
            if (wizardBanner != null)
            {
                wizardBanner.SetDescription(wizardPages[wizardPageIndex].DisplayDescription);
            }
            wizardPages[wizardPageIndex].Activating(direction);
            (parentContainer as WinCCWizard).Model.LastStep = wizardPages[wizardPageIndex].GetType().ToString();
        }

        /// <summary>
        /// Matches the saved LastStep against each page's full type name, the same form
        /// NotifySections and Closing store. With no saved step or no match, the index keeps its
        /// initial value of 0.
        /// </summary>
        void RestoreLastStep()
        {
            int lastStepIndex = -1;
            if (!string.IsNullOrEmpty((parentContainer as WinCCWizard).Model.LastStep))
            {
                foreach (IWizardPage step in wizardPages)
                {
                    if (step.GetType().ToString().Equals((parentContainer as WinCCWizard).Model.LastStep))
                    {
                        lastStepIndex = wizardPages.IndexOf(step);
                        break;
                    }
                }
                if (lastStepIndex >= 0)
                {
                    LogManager.Logger.Warning(string.Format("Resolved last step [{0}] to Page Index {1}.", (parentContainer as WinCCWizard).Model.LastStep, lastStepIndex));
                    wizardPageIndex = lastStepIndex;
                }
                else
                {
                    LogManager.Logger.Warning(string.Format("Unable to resolve step [{0}].  Defaulting to initial step.", (parentContainer as WinCCWizard).Model.LastStep));
                }
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree. A child that matches a panel interface is taken
        /// and its own children are not searched; if several children match one interface, the last
        /// one found wins.
        /// </summary>
        void LoadWizardPanels(DependencyObject parent)
        {
            int childCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is IWizardActionBar)
                {
                    this.wizardActionBar = (IWizardActionBar)child;
                    // The action bar's clicks are the only route from its buttons into
                    // OnActionBarClick.
                    this.wizardActionBar.Click += OnActionBarClick;
                }
                else if (child is IWizardBanner)
                {
                    this.wizardBanner = (IWizardBanner)child;
                    this.wizardBanner.SetTitle((parentContainer as WinCCWizard).Model.ProductName);
                }
                else if (child is IWizardBillboard)
                {
                    this.wizardBillboard = (IWizardBillboard)child;
                }
                else if (child is IWizardFailureboard)
                {
                    this.wizardFailureboard = (IWizardFailureboard)child;
                }
                else if (child is IWizardStoryboard)
                {
                    this.wizardStoryboard = (IWizardStoryboard)child;
                }
                else
                {
                    LoadWizardPanels(child);
                }
            }
        }

        /// <summary>
        /// Returns false and adds a message to initMessages when there is no billboard or it has no
        /// definitions. Otherwise it creates each definition on this path by type name, gives it
        /// the container window and its model, and asks it to pre-load. Failures do not stop the
        /// loop, so every definition is still tried and every problem is logged.
        /// </summary>
        bool LoadWizardPages()
        {
            bool success = true;
            bool firstPage = true;

            if (wizardBillboard != null)
            {
                if (wizardBillboard.PageDefinitions.Count > 0)
                {
                    LogManager.Logger.Trace(string.Format("{0} - There were {1} page definition(s) located. Attempting to initalize the collection of pages.", this.GetType().Name, wizardBillboard.PageDefinitions.Count));

                    wizardPages = new List<IWizardPage>();

                    foreach (WizardPageDefinition pageDef in wizardBillboard.PageDefinitions)
                    {
                        if (InitializationProgressChanged != null)
                        {
                            InitializationProgressChanged(5, "Loading step x of y");
                        }
                        if (pageDef.Path == this.wizardPathName)
                        {
                            try
                            {
                                // Type.GetType must resolve the stored name. A null type or a
                                // constructor or InitModel exception lands in the catch below.
                                IWizardPage page = (IWizardPage)Activator.CreateInstance(Type.GetType(pageDef.Type));
                                page.ParentContainer = (Window)this.parentContainer;
                                page.InitModel();

                                LogManager.Logger.Trace(string.Format("{0} - Triggering the pre-load phase for the {1} wizard page.", this.GetType().Name, page.GetType().Name));
                                WizardStepMessageCollection preloadMessages = null;

                                // Include wires the page's events and adds it. Exclude drops the
                                // page and logs its messages without queuing them. Unavailable
                                // keeps the loop going but marks initialization failed and queues
                                // its messages.
                                switch (page.PreLoad(out preloadMessages))
                                {
                                    case WizardPageState.Exclude:
                                        this.LogWizardStepMessages(string.Format("{0} - The {1} page was excluded from the path.", this.GetType().Name, page.GetType().Name), preloadMessages, true);
                                        break;
                                    case WizardPageState.Include:
                                        page.CanNavigateChanged += OnCanNavigateChanged;
                                        page.Navigate += OnNavigate;
                                        wizardPages.Add(page);
                                        LogWizardStepMessages(string.Format("{0} - The {1} page has been included in the {2} path.", this.GetType().Name, page.GetType().Name, this.wizardPathName), preloadMessages, false);
                                        break;
                                    case WizardPageState.Unavailable:
                                        this.LogWizardStepMessages(string.Format("{0} - The {1} page has failed the pre-load phase.", this.GetType().Name, page.GetType().Name), preloadMessages, false);
                                        success = false;
                                        break;
                                }
                            }
                            catch (Exception exc)
                            {
                                LogManager.Logger.Error(string.Format("{0} - The wizard step manager has failed to instantiate the '{1}' wizard page. The wizard cannot continue. {2}", this.GetType().Name, pageDef.Type, exc.Message));

                                // Only the generic message is guarded, so several instantiation
                                // failures add it once while each is still logged.
                                if (firstPage)
                                {
                                    this.initMessages.Add(new WizardStepMessage("The wizard has failed to initialize one or more of its steps and cannot continue. Please contact support.", WizardStepMessageType.Error));
                                    firstPage = false;
                                }
                                success = false;
                            }
                        }
                        else
                        {
                            LogManager.Logger.Trace(string.Format("{0} - The '{1}' page definition is being skipped since it's path name ({2}) does not match the current path name ({3}).", this.GetType().Name, pageDef.Type, pageDef.Path, this.wizardPathName));
                        }
                    }
                }
                else
                {
                    LogManager.Logger.Error(string.Format("{0} - The wizard step manager was unable to locate any wizard page definitions, resulting in an empty wizard path. The wizard cannot continue.", this.GetType().Name));
                    this.initMessages.Add(new WizardStepMessage("The wizard path has not been properly configured. Please contact support.", WizardStepMessageType.Error));
                    success = false;
                }
            }
            else
            {
                LogManager.Logger.Error(string.Format("{0} - The wizard step manager was unable to locate an IWizardBillboard control. Wizard pages cannot be displayed without this control. The wizard cannot continue.", this.GetType().Name));
                this.initMessages.Add(new WizardStepMessage("The wizard has not been properly configured. Please contact support.", WizardStepMessageType.Error));
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Logs the header once per message at that message's severity, followed by the indented
        /// text; with no messages only the header is traced. When ignore is false, every message is
        /// also queued for InitializationFailed, including any of a type the switch does not log.
        /// </summary>
        void LogWizardStepMessages(string header, WizardStepMessageCollection messages, bool ignore)
        {
            if (messages == null || messages.Count == 0)
            {
                LogManager.Logger.Trace(header);
                return;
            }
            else
            {
                foreach (WizardStepMessage msg in messages)
                {
                    switch (msg.MessageType)
                    {
                        case WizardStepMessageType.Error:
                            LogManager.Logger.Error(header);
                            LogManager.Logger.Error(string.Format("        {0}", msg.Text));
                            break;
                        case WizardStepMessageType.Information:
                            LogManager.Logger.Info(header);
                            LogManager.Logger.Info(string.Format("        {0}", msg.Text));
                            break;
                        case WizardStepMessageType.Warning:
                            LogManager.Logger.Warning(header);
                            LogManager.Logger.Warning(string.Format("        {0}", msg.Text));
                            break;
                    }
                    if (!ignore)
                    {
                        this.initMessages.Add(msg);
                    }
                }
            }
        }

        void OnParentContainerLoaded(object sender, RoutedEventArgs args)
        {
            InitializeWizard();
        }

        /// <summary>
        /// Runs once, whether called directly or from Loaded. On success it finds the panels, loads
        /// the pages, gives the storyboard the steps, restores the last step, shows that page,
        /// notifies the sections and raises InitializationComplete. A false result from page
        /// loading, or any exception, raises InitializationFailed with the collected messages and
        /// sets wizardInitFailed.
        /// </summary>
        public void InitializeWizard()
        {
            if (!wizardInitialized)
            {
                LogManager.Logger.Trace(string.Format("{0} - The parent container has finished loading. The wizard step manager initialization has begun.", this.GetType().Name));

                initMessages = new WizardStepMessageCollection();
                if (InitializationStarted != null)
                {
                    InitializationStarted();
                }

                try
                {
                    //Locate the panels on the Wizard container
                    if (InitializationProgressChanged != null)
                    {
                        InitializationProgressChanged(5, "Locating wizard panels");
                    }
                    LoadWizardPanels(parentContainer);

                    //Load the pages
                    if (LoadWizardPages())
                    {
                        //Notify interested parties of our steps requesting a navigation event (usually to the first available step)
                        if (this.wizardStoryboard != null)
                        {
                            this.wizardStoryboard.SetSteps(this.wizardPages);
                        }
                        RestoreLastStep();
                        LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
                        LogManager.Logger.Trace("----");
                        LogManager.Logger.Trace(string.Format("---- {0} Step", wizardPages[wizardPageIndex].DisplayName));
                        LogManager.Logger.Trace("----");
                        LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
                        LogManager.Logger.Trace(string.Format("{0} - The {1} step was loaded as the initial step during the OnParentContainerLoaded event handler.", this.GetType().Name, wizardPages[wizardPageIndex].DisplayName));
                        this.wizardBillboard.Navigate(wizardPages[wizardPageIndex]);
                        // Forward is passed so the first page's Activating sees its initial
                        // display as a forward arrival.
                        this.NotifySections(Direction.Forward);

                        //Notify interested parties that initialization was successful
                        if (InitializationComplete != null)
                        {
                            InitializationComplete();
                        }
                    }
                    else
                    {
                        //Notify interested parties that initialization was not successful
                        if (InitializationFailed != null)
                        {
                            InitializationFailed(this.initMessages);
                        }
                        if (this.wizardBanner != null)
                        {
                            this.wizardBanner.SetDescription("Setup Wizard Initialization Failure");
                        }
                        wizardInitFailed = true;
                    }
                }
                catch (Exception exc)
                {
                    LogManager.Logger.Error(exc, string.Format("{0} - Wizard step manager initialization has failed. {1}", this.GetType().Name, exc.Message));
                    this.initMessages.Add(new WizardStepMessage("The wizard has failed to initialize one or more of its steps and cannot continue. Please contact support.", WizardStepMessageType.Error));

                    //Notify interested parties that initialization was not successful
                    if (InitializationFailed != null)
                    {
                        InitializationFailed(this.initMessages);
                    }
                    if (this.wizardBanner != null)
                    {
                        this.wizardBanner.SetDescription("Setup Wizard Initialization Failure");
                    }
                    wizardInitFailed = true;
                }
                wizardInitialized = true;
            }
        }

        /// <summary>
        /// Page-requested moves use the same path as the action bar, so the page's Navigating can
        /// still cancel them.
        /// </summary>
        void OnNavigate(object sender, Direction direction)
        {
            Navigate(direction);
        }

        /// <summary>
        /// Rebuilds one action bar button's enabled and visible state from the sender page's Can
        /// and Show properties; the sender must be an IWizardPage. Commands outside the five
        /// handled, such as Logs, are ignored.
        /// </summary>
        void OnCanNavigateChanged(object sender, ActionCommand command)
        {
            if (wizardActionBar != null)
            {
                IWizardPage page = (IWizardPage)sender;

                switch (command)
                {
                    case ActionCommand.Back:
                        wizardActionBar.SetEnabledState(new TalviVel.UI.Shared.WizardFramework.Components.NavigationInfo(command, page.CanReturn, page.ShowReturn));
                        break;
                    case ActionCommand.Exit:
                        wizardActionBar.SetEnabledState(new TalviVel.UI.Shared.WizardFramework.Components.NavigationInfo(command, page.CanExit, page.ShowExit));
                        break;
                    case ActionCommand.Finish:
                        wizardActionBar.SetEnabledState(new TalviVel.UI.Shared.WizardFramework.Components.NavigationInfo(command, page.CanFinish, page.ShowFinish));
                        break;
                    case ActionCommand.Next:
                        wizardActionBar.SetEnabledState(new TalviVel.UI.Shared.WizardFramework.Components.NavigationInfo(command, page.CanProceed, page.ShowProceed));
                        break;
                    case ActionCommand.Print:
                        wizardActionBar.SetEnabledState(new TalviVel.UI.Shared.WizardFramework.Components.NavigationInfo(command, page.CanPrint, page.ShowPrint));
                        break;
                }
            }
        }

        /// <summary>
        /// Back and Next navigate, while Exit and Finish first let the current page cancel through
        /// Exiting or Finishing. A finish that is not cancelled sets wizardFinished even when no
        /// Finish handler is attached. Commands not listed, such as Print, do nothing here.
        /// </summary>
        void OnActionBarClick(object sender, ActionCommand action, params object[] args)
        {
            switch (action)
            {
                case ActionCommand.Back:
                    Navigate(Direction.Backward);
                    break;
                case ActionCommand.Exit:
                    CancelEventArgs exiting = new CancelEventArgs();
                    wizardPages[wizardPageIndex].Exiting(exiting);
                    if (!exiting.Cancel && Exit != null)
                    {
                        Exit(this, null);
                    }
                    break;
                case ActionCommand.Finish:
                    CancelEventArgs finishing = new CancelEventArgs();
                    wizardPages[wizardPageIndex].Finishing(finishing);
                    if (!finishing.Cancel)
                    {
                        wizardFinished = true;
                        if (Finish != null)
                        {
                            Finish(this, null);
                        }
                    }
                    break;
                case ActionCommand.Logs:
                    ShowLogs();
                    break;
                case ActionCommand.Next:
                    Navigate(Direction.Forward);
                    break;
            }
        }

        /// <summary>
        /// Handles only logoff and shutdown. Both warn when the wizard is unfinished and set
        /// sessionEnding so a later Closing skips the prompt; the session end itself is not
        /// cancelled.
        /// </summary>
        void OnCurrentSessionEnding(object sender, SessionEndingCancelEventArgs e)
        {
            switch (e.ReasonSessionEnding)
            {
                case ReasonSessionEnding.Logoff:
                    if (!wizardFinished)
                    {
                        LogManager.Logger.Warning(string.Format("The user is logging off before the wizard has finished. The last step was '{0}'.", (parentContainer as WinCCWizard).Model.LastStep));
                    }
                    sessionEnding = true;
                    break;
                case ReasonSessionEnding.Shutdown:
                    if (!wizardFinished)
                    {
                        LogManager.Logger.Warning(string.Format("The system is shutting down before the wizard has finished. The last step was '{0}'.", (parentContainer as WinCCWizard).Model.LastStep));
                    }
                    sessionEnding = true;
                    break;
            }
        }

        /// <summary>
        /// Does nothing before pages load or after a failed initialization. Prompting happens only
        /// when the wizard is unfinished, no session end is under way and Environment.ExitCode is
        /// 0. In that case the page may veto through Exiting, then the user is asked to confirm,
        /// and No cancels the close. Every close that goes ahead saves the current page type as
        /// LastStep for RestoreLastStep.
        /// </summary>
        public void Closing(CancelEventArgs e)
        {
            if (wizardPages != null && !this.wizardInitFailed)
            {
                if (!wizardFinished && !sessionEnding && (Environment.ExitCode == 0))
                {
                    wizardPages[wizardPageIndex].Exiting(e);
                    if (e.Cancel)
                    {
                        MessageBox.Show("The configuration wizard can't be exited at this time.", (parentContainer as WinCCWizard).Model.ProductName);
                        return;
                    }

                    if (MessageBox.Show("The configuration wizard has not completed. Are you sure you want to exit?", (parentContainer as WinCCWizard).Model.ProductName, MessageBoxButton.YesNo) == MessageBoxResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }

                    (parentContainer as WinCCWizard).Model.LastStep = wizardPages[wizardPageIndex].GetType().ToString();
                    return;
                }
                (parentContainer as WinCCWizard).Model.LastStep = wizardPages[wizardPageIndex].GetType().ToString();
            }
        }

        /// <summary>
        /// Starts a process on the Talvivel folder under the common application data folder; any
        /// failure is shown in a message box titled with the product name.
        /// </summary>
        public void ShowLogs()
        {
            try
            {
                Process.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Talvivel"));
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message,(parentContainer as WinCCWizard).Model.ProductName);
            }
        }

        /// <summary>
        /// Valid only after pages have loaded, as wizardPages is null until then.
        /// </summary>
        public IWizardPage GetCurrentPage()
        {
            return wizardPages[wizardPageIndex];
        }

        /// <summary>
        /// Application.Current may be null at dispose time, as the constructor also allows.
        /// </summary>
        public void Dispose()
        {
            if (Application.Current != null)
            {
                Application.Current.SessionEnding -= OnCurrentSessionEnding;
            }
        }
    }
}
