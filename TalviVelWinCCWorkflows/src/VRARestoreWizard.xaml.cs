/*
 * Hosts the vSphere restore wizard window. The constructor builds the window chrome, then starts a
 * background thread that connects to the agent, tests its vSphere credentials, loads the job into
 * a RestoreWizardSession and fills the billboard with a fixed list of pages. That thread hands
 * work back through the Dispatcher: it adds the page definitions synchronously, then queues
 * creation of the WizardStepManager, or, on failure, queues an error box that closes the window.
 * Until the step manager exists, the action bar's Exit aborts the loading thread. Afterwards the
 * step manager's Exit and Finish events close the window, and Finish first starts a restore or
 * share and records the process id for GetProcessId.
 */
using System;
using System.ComponentModel.Design;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Resources;
using Microsoft.Win32;
using MessageBox = System.Windows.MessageBox;
using Timer = System.Windows.Forms.Timer;
using Window = System.Windows.Window;

using TalviVel.UI.Shared.Windows;

using System.Windows.Interop;
using System.Windows.Threading;
using TalviVel.UI.Shared.WizardFramework;
using TalviVel.UI.Shared.WizardFramework.UI.Panels;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.WinCC.UserControls.Code;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using TalviVel.WinCC.Workflows.Code;
using WizardActionBar = TalviVel.UI.Shared.WizardFramework.UI.Panels.WizardActionBar;

namespace TalviVel.WinCC.Workflows
{
    /// <summary>
    /// Interaction logic for VRARestoreWizard.xaml
    /// </summary>
    public partial class VRARestoreWizard : Window, IDisposable
    {
        #region Variables
        /// <summary>
        /// Created on the UI thread once loading succeeds; it stays null if the wizard closes
        /// earlier, which Dispose checks.
        /// </summary>
        WizardStepManager wizardStepManager;
        /// <summary>
        /// Written by the loading thread before it queues the step manager, then read by RunRestore
        /// and the RestoreWizardSession property; null until then.
        /// </summary>
        RestoreWizardSession restoreWizardSession;
        /// <summary>
        /// Set by RunRestore to the id returned by StartRestore or StartShare, or to -1 if starting
        /// threw; stays 0 if Finish never ran.
        /// </summary>
        private int processId;
        /// <summary>
        /// Runs InitWizardSession as a background thread, so it does not keep the process alive
        /// after the window closes.
        /// </summary>
        Thread loadingThread;
        /// <summary>
        /// Delegate types used to queue calls from the loading thread onto the window's Dispatcher.
        /// </summary>
        private delegate void InitWizardStepManagerDelegate(RestoreWizardSession viewModelContainer);
        private delegate void CloseWithErrorMessageDelegate(string message);

        #endregion

        /// <summary>
        /// Makes sure the shared application resources are loaded once the window has its Win32
        /// source; Dispose unloads them again.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            SharedResourceManager.EnsureApplicationResourcesAreLoaded();
        }


        #region Constructors

        /// <summary>
        /// Builds the window and returns while the session loads in the background; the loading
        /// panel stays visible until InitWizardStepManager collapses it.
        /// </summary>
        public VRARestoreWizard(IAgentFactory agentFactory, Uri agentUri, string jobId)
        {
            // Must come first, because the calls below use named XAML elements such as
            // WizardButtonBar and GridWizOrientationPanel.
            this.InitializeComponent();

            this.ApplyTitleAndStyle();

            this.SetWizardBannerIcon();

            // ShowWizardOrientationPanel starts true, so this first call hides the sidebar and
            // narrows the window by 160.
            this.HideShowWizardSidebar();

            // Lets Exit stop the wizard while it is still loading; InitWizardStepManager removes
            // this handler.
            this.pnlActionBar.Click += new WizardActionBarClickHandler(pnlActionBar_Click);
            pnlBillboard.ActivePageHelpTopicIDPropertyChanged += new EventHandler(ActivePageChangedEvent);

            // Thread.Start accepts a single object, so the three inputs travel together in an
            // InitWizardSessionParameters instance.
            loadingThread = new Thread(InitWizardSession);
            loadingThread.IsBackground = true;
            loadingThread.Start(new InitWizardSessionParameters(agentFactory, agentUri, jobId));

            // Subscribed after the loading thread starts; exceptions thrown on the loading thread
            // itself are caught inside InitWizardSession, not here.
            this.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
        }

        #endregion

        /// <summary>
        /// Used only by PreJitCompile: loads the XAML, sets opacity to zero and closes at once,
        /// without starting a loading thread or attaching any handlers.
        /// </summary>
        private VRARestoreWizard()
        {
            InitializeComponent();
            this.Opacity = 0;
            this.Close();
        }

        public static void PreJitCompile()
        {
            new VRARestoreWizard();
        }

        /// <summary>
        /// Marks any exception that reaches this window's Dispatcher as handled, so WPF does not
        /// end the application, then logs it and closes the window. The handler removes itself, so
        /// it acts on one exception only.
        /// </summary>
        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            LogManager.Logger.Error(e.Exception);
            e.Handled = true;
            this.Close();
            this.Dispatcher.UnhandledException -= Dispatcher_UnhandledException;
        }

        /// <summary>
        /// Exit handler used while loading. Aborting the thread raises ThreadAbortException inside
        /// InitWizardSession, and its empty catch keeps the error box from appearing.
        /// </summary>
        void pnlActionBar_Click(object sender, ActionCommand action, params object[] args)
        {
            if (action == ActionCommand.Exit)
            {
                this.loadingThread.Abort();
                this.Close();
            }
        }

        /// <summary>
        /// Runs on the loading thread. An exception from loading the configuration, the cast to
        /// PluginOptions or the test reaches InitWizardSession's catch, which closes the wizard
        /// with an error.
        /// </summary>
        private void TestvSphereCredentials(IAgent agent)
        {
            AgentConfiguration agentConfiguration = agent.LoadAgentConfiguration();
            ((PluginOptions)agentConfiguration.Plugins.VSphereOptions).TestCredentials();
        }

        /// <summary>
        /// Runs on the loading thread: connects to the agent, tests its vSphere credentials, loads
        /// the job and the session, lists the wizard's pages on the billboard and hands the window
        /// to the step manager; a failure closes the wizard with a message.
        /// </summary>
        private void InitWizardSession(object parameters)
        {
            // parameters is always the InitWizardSessionParameters that the constructor passes to
            // Thread.Start.
            InitWizardSessionParameters sessionParameters = (InitWizardSessionParameters)parameters;
            try
            {
                IAgent agent = sessionParameters.AgentFactory.GetDirectAgent(sessionParameters.AgentUri);
                this.TestvSphereCredentials(agent);
                // The job info supplies both the reference used to load the job and the job type
                // passed to the model.
                JobInfo jobInfo = agent.LoadJobInfoById(sessionParameters.JobId);
                // The model is always built as a restore wizard, and the job type's enumeration
                // value is cast to JobTypeName.
                WinCCWizardModel model = new WinCCWizardModel(WizardType.Restore, sessionParameters.AgentFactory, sessionParameters.AgentUri, agent,
                    sessionParameters.JobId, agent.LoadJob(jobInfo.JobReference), (TalviVel.Shared.Constants.JobTypeName)jobInfo.JobType.EnumerationValue, null, null, null);
                // Runs on the loading thread, before the session wraps the model.
                model.InitWizardSession();
                this.restoreWizardSession = new RestoreWizardSession(model);
                // Invoke blocks until the UI thread has added every page definition, so the pages
                // are in place before InitWizardStepManager is queued below.
                this.Dispatcher.Invoke(new Action(delegate
                {
                    // Each page decides through Hidden whether the chosen restore mode shows it.
                    foreach (Type page in new Type[] { typeof(VRARestoreWizardPages.RestoreType), typeof(VRARestoreWizardPages.SelectSafeset),
                        typeof(VRARestoreFromAnotherComputerWizardPages.DownloadCatalogs), typeof(VRARestoreWizardPages.CatalogBrowse),
                        typeof(VRARestoreWizardPages.VMShareCatalogBrowse), typeof(VRARestoreWizardPages.VMDKShareCatalogBrowse),
                        typeof(VRARestoreWizardPages.DestinationDatastore), typeof(VRARestoreWizardPages.VMwareOptions),
                        typeof(VRARestoreWizardPages.VMDKDataStore), typeof(VRARestoreWizardPages.Options), typeof(VRARestoreWizardPages.RestoreSummary) })
                    {
                        // Pages are listed by assembly-qualified type name, in the fixed order of
                        // the array above.
                        pnlBillboard.PageDefinitions.Add(new WizardPageDefinition(null, page.AssemblyQualifiedName));
                    }
                }));
                // Queued rather than invoked, so the step manager is built on the UI thread after
                // this method returns.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new InitWizardStepManagerDelegate(InitWizardStepManager), this.restoreWizardSession);
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                // BeginInvoke keeps the loading thread from waiting on the modal message box.
                LogManager.Logger.Error(ex);
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new CloseWithErrorMessageDelegate(CloseWithErrorMessage), Messages.UnknownRestoreErrorLoadingDataWhenWizardWillClose);
            }
        }

        /// <summary>
        /// Runs on the UI thread; the window closes only after the user dismisses the box.
        /// </summary>
        private void CloseWithErrorMessage(string message)
        {
            MessageBox.Show(this, 
                    message,
                    Messages.MessageBoxErrorTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            this.Close();
        }

        /// <summary>
        /// Called through InitWizardStepManagerDelegate with a RestoreWizardSession, which binds to
        /// this WizardSession parameter.
        /// </summary>
        private void InitWizardStepManager(WizardSession wizardSession)
        {
            // From here on the step manager raises Exit, so the loading-time handler that aborts
            // the loading thread is detached.
            this.pnlActionBar.Click -= pnlActionBar_Click;
            stackpanelLoading.Visibility = Visibility.Collapsed;

            this.wizardStepManager = new WizardStepManager(this, wizardSession);
            wizardStepManager.Exit += new EventHandler(wizardStepManager_Exit);
            wizardStepManager.Finish += new EventHandler(wizardStepManager_Finish);
            wizardStepManager.InitializeWizard();
        }

        /// <summary>
        /// DialogResult becomes true even when RunRestore failed; the caller learns of the failure
        /// only through GetProcessId returning -1. Setting DialogResult requires the window to have
        /// been opened with ShowDialog.
        /// </summary>
        void wizardStepManager_Finish(object sender, EventArgs e)
        {
            RunRestore();
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// Chooses the job call from the restore mode: FileFolders starts a share, and every other
        /// mode starts a restore. For example, a FileFolders session stores the id from StartShare
        /// in processId.
        /// </summary>
        private void RunRestore()
        {
            IJob job = this.restoreWizardSession.Job;
            // RestoreOptions must be VSphereRestoreOptions; any other type throws
            // InvalidCastException here, outside the try.
            VSphereRestoreOptions restoreOptions = (VSphereRestoreOptions)this.restoreWizardSession.RestoreOptions;

            try
            {
                if (restoreOptions.RestoreMode != VSphereRestoreMode.FileFolders)
                {
                    this.processId = job.StartRestore(restoreOptions);
                }
                else
                {
                    this.processId = job.StartShare(restoreOptions);
                }
            }
            catch (Exception ex)
            {
                // -1 marks a failed start. The exception is logged but not rethrown, so Finish
                // still closes the window.
                this.processId = -1;
                LogManager.Logger.Error(ex, "Failed to run restore job: {0}", job.Name);
            }
        }

        /// <summary>
        /// Cancelling sets DialogResult to false and leaves processId untouched.
        /// </summary>
        void wizardStepManager_Exit(object sender, EventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        #region Public Methods

        /// <summary>
        /// Sets the restore title. Outside the classic Windows theme the window and
        /// button bar get the system control colors.
        /// </summary>
        public void ApplyTitleAndStyle()
        {
            Title = Messages.RestoreWizardTitle;

            BrushConverter bc = new BrushConverter();
            Brush ab = (Brush)bc.ConvertFrom("#000000");

            // runningClassicWindowsOS is set by a field initializer, so its value is ready when
            // the constructor calls this method.
            if (runningClassicWindowsOS == false)
            {
                this.Background = SystemColors.ControlLightLightBrush;
                WizardButtonBar.Background = SystemColors.ControlBrush;
            }

        }

        /// <summary>
        /// The width given back to the sidebar column when it is shown again; it matches the 160
        /// added to or taken from the window width.
        /// </summary>
        private GridLength WizOrientationPanelWidth = new GridLength(160);
        /// <summary>
        /// Tracks whether the sidebar is showing; it starts true so that the constructor's toggle
        /// hides it.
        /// </summary>
        private bool ShowWizardOrientationPanel = true;
        /// <summary>
        /// True when the Windows major version is below 6, that is, on versions before Windows
        /// Vista.
        /// </summary>
        bool runningClassicWindowsOS = Environment.OSVersion.Version.Major < 6;

        public void SetWizardBannerIcon()
        {
            BitmapSource restoreBillboardIcon =
                System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
                    SharedResource.vm.Handle,
                    Int32Rect.Empty,
                    BitmapSizeOptions.FromWidthAndHeight(48, 48));
        }

        /// <summary>
        /// Returns processId as set by RunRestore: -1 for a failed start, 0 if the wizard was never
        /// finished.
        /// </summary>
        public int GetProcessId()
        {
            return this.processId;
        }

        /// <summary>
        /// Toggles the sidebar. Hiding sets its column to 0 and narrows the window by 160; showing
        /// restores 160 and widens the window by the same amount, so two toggles leave the width
        /// unchanged.
        /// </summary>
        private void HideShowWizardSidebar()
        {
            if(ShowWizardOrientationPanel == true)
            {
                GridLength gl = new GridLength(0);
                this.GridWizOrientationPanel.Width = gl;
                this.Width -= 160;
                ShowWizardOrientationPanel = false;
            }
            else
            {
                this.GridWizOrientationPanel.Width = WizOrientationPanelWidth;
                this.Width += 160;
                ShowWizardOrientationPanel = true;
            }
        }

        /// <summary>
        /// Clicking the banner icon shows or hides the sidebar.
        /// </summary>
        private void BannerIcon_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            HideShowWizardSidebar();
        }

        /// <summary>
        /// Keeps the web help topic in step with the billboard's active page; pressing F1 in keyUp
        /// then displays that topic.
        /// </summary>
        private void ActivePageChangedEvent(object sender, EventArgs a)
        {
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = pnlBillboard.ActivePageHelpTopicID;
        }

        /// <summary>
        /// Unloads the shared resources loaded in OnSourceInitialized, and disposes the step
        /// manager only if loading got far enough to create it.
        /// </summary>
        public void Dispose()
        {
            SharedResourceManager.UnloadApplicationResources();

            if (this.Dispatcher != null)
            {
                this.Dispatcher.UnhandledException -= Dispatcher_UnhandledException;
            }

            if (this.wizardStepManager != null)
            {
                this.wizardStepManager.Dispose();
            }
        }

        /// <summary>
        /// F1 shows web help for the topic last set by ActivePageChangedEvent.
        /// </summary>
        private void keyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                WebHelpManager.WebHelp.DisplayWebHelp();
            }
        }

        /// <summary>
        /// Expects the first child of WizardButtonBar to be a WizardActionBar; otherwise the
        /// as-cast yields null and the call throws NullReferenceException.
        /// </summary>
        public void SetFinishButtonText(string buttonText)
        {
            (WizardButtonBar.Children[0] as WizardActionBar).SetFinishButtonText(buttonText);
        }

        #endregion

        #region Public Properities

        /// <summary>
        /// Null until the loading thread has created the session.
        /// </summary>
        public RestoreWizardSession RestoreWizardSession
        {
            get
            {
                return restoreWizardSession;
            }
        }
        #endregion

        #region other private stuff

        /// <summary>
        /// Carries the constructor's three arguments to the loading thread as the single object
        /// Thread.Start accepts; the values cannot change after construction.
        /// </summary>
        private class InitWizardSessionParameters
        {
            #region Variables
            private IAgentFactory agentFactory;
            private Uri agentUri;
            private string jobId;
            #endregion

            #region Constructors
            public InitWizardSessionParameters(IAgentFactory agentFactory, Uri agentUri, string jobId)
            {
                this.agentFactory = agentFactory;
                this.agentUri = agentUri;
                this.jobId = jobId;
            }
            #endregion

            #region Public Properties.

            /// <summary>
            /// This is an agent factory that allows the server page to build
            /// agent communication objects
            /// </summary>
            public IAgentFactory AgentFactory
            {
                get { return this.agentFactory; }
            }
            /// <summary>
            /// This is the URI of the agent that should be connected to by the wizard
            /// </summary>
            public Uri AgentUri
            {
                get { return this.agentUri; }
            }
            /// <summary>
            /// This is the ID of the job that was selected for the restore
            /// </summary>
            public string JobId
            {
                get { return this.jobId; }
            }
            #endregion
        }
        #endregion
    }
}
