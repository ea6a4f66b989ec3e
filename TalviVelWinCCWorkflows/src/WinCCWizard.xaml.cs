/*
 * Hosts a wizard window for restore or mount work, driven by a WinCCWizardModel supplied by the
 * caller. Construction builds the window chrome and starts a background thread that initializes
 * the model's session and asks the model's sequence factory for the page sequence. Through the
 * Dispatcher, that thread adds each page to the billboard and then queues creation of the
 * WizardNavigator on the UI thread; a loading failure instead queues an error box that closes the
 * window. Until the navigator exists, the action bar's Exit aborts loading. Afterwards the
 * navigator's Exit and Finish close the window, and Finish first starts the job and stores the
 * process id on the model.
 */
using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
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
    /// Interaction logic for WinCCWizard.xaml
    /// </summary>
    public partial class WinCCWizard : Window, IDisposable
    {
        #region Variables

        /// <summary>
        /// Created on the UI thread once loading succeeds; null before then, which Dispose checks.
        /// </summary>
        WizardNavigator wizardNavigator;
        /// <summary>
        /// The caller's model. The loading thread initializes it, and Job, RestoreOptions, Model
        /// and ProcessId all read from it.
        /// </summary>
        WinCCWizardModel winCCWizardModel;
        /// <summary>
        /// Runs InitWizardSession as a background thread, so it does not keep the process alive
        /// after the window closes.
        /// </summary>
        Thread loadingThread;

        private delegate void InitWizardStepManagerDelegate(WinCCWizardModel model);
        private delegate void CloseWithErrorMessageDelegate(string message);
        /// <summary>
        /// Frees the GDI bitmap handle that SetWizardBannerIcon creates.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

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
        /// The model must be stored before Initialize runs, because ApplyTitleAndStyle reads its
        /// WizType and the loading thread receives it.
        /// </summary>
        public WinCCWizard(WinCCWizardModel wizardModel)
        {
            winCCWizardModel = wizardModel;

            this.Initialize();
        }

        #endregion

        #region Private Methods

        private GridLength WizOrientationPanelWidth = new GridLength(160);
        private bool ShowWizardOrientationPanel = true;
        bool runningClassicWindowsOS = Environment.OSVersion.Version.Major < 6;

        /// <summary>
        /// InitializeComponent must run first, because the calls after it use named XAML elements.
        /// The first sidebar toggle hides the sidebar and narrows the window by 160.
        /// </summary>
        private void Initialize()
        {
            this.InitializeComponent();

            this.ApplyTitleAndStyle();

            this.SetWizardBannerIcon();

            this.HideShowWizardSidebar();

            this.pnlActionBar.Click += new WizardActionBarClickHandler(pnlActionBar_Click);
            pnlBillboard.ActivePageHelpTopicIDPropertyChanged += new EventHandler(ActivePageChangedEvent);

            loadingThread = new Thread(InitWizardSession);
            loadingThread.IsBackground = true;
            // The model itself is the thread's single start argument.
            loadingThread.Start(winCCWizardModel);

            this.Dispatcher.UnhandledException += Dispatcher_UnhandledException;
        }

        /// <summary>
        /// Used only by PreJitCompile: loads the XAML and closes at once with zero opacity.
        /// Initialize is not called, so the null model is never read.
        /// </summary>
        private WinCCWizard()
        {
            InitializeComponent();
            this.Opacity = 0;
            this.Close();
        }

        public static void PreJitCompile()
        {
            new WinCCWizard();
        }

        /// <summary>
        /// Marks any exception that reaches this window's Dispatcher as handled, logs it and closes
        /// the window. The handler removes itself, so it acts on one exception only.
        /// </summary>
        private void Dispatcher_UnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            LogManager.Logger.Error(e.Exception);
            e.Handled = true;
            this.Close();
            this.Dispatcher.UnhandledException -= Dispatcher_UnhandledException;
        }

        /// <summary>
        /// Exit handler used while loading. The abort lands in InitWizardSession's empty
        /// ThreadAbortException catch, so no error box appears.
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
        /// Runs on the loading thread: loads the session, lists the pages of its sequence on the
        /// billboard and hands the window to the navigator; a failure closes the wizard with a
        /// message.
        /// </summary>
        private void InitWizardSession(object wizardModel)
        {
            // wizardModel is always the model that Initialize passes to Thread.Start.
            WinCCWizardModel model = (WinCCWizardModel)wizardModel;
            try
            {
                model.InitWizardSession();
                // The sequence is requested only after the session is initialized, and it is
                // enumerated on the UI thread below.
                BaseWizardSequence sequence = model.SequenceFactory.GetWizardSequence(model);
                // Invoke blocks until every page definition is added, so the billboard is filled
                // before the navigator is queued.
                this.Dispatcher.Invoke(new Action(delegate
                {
                    foreach (string page in sequence)
                    {
                        // Appending this assembly's full name makes an assembly-qualified type
                        // name, so each sequence entry is resolved as a type in the assembly that
                        // holds WinCCWizard.
                        pnlBillboard.PageDefinitions.Add(new WizardPageDefinition(null, page + ", " + typeof(WinCCWizard).Assembly.FullName));
                    }
                }));
                // Queued so the navigator is built on the UI thread after this method returns.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new InitWizardStepManagerDelegate(InitWizardStepManager), model);
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
                // BeginInvoke keeps the loading thread from waiting on the modal error box.
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new CloseWithErrorMessageDelegate(CloseWithErrorMessage), Messages.UnknownRestoreErrorLoadingDataWhenWizardWillClose);
            }
        }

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
        /// The navigator now raises Exit, so the loading-time handler is detached. The loading
        /// panel is hidden, and the window and model are handed to the navigator.
        /// </summary>
        private void InitWizardStepManager(WinCCWizardModel model)
        {
            this.pnlActionBar.Click -= pnlActionBar_Click;
            stackpanelLoading.Visibility = Visibility.Collapsed;

            this.wizardNavigator = new WizardNavigator(this, model);
            wizardNavigator.Exit += new EventHandler(wizardStepManager_Exit);
            wizardNavigator.Finish += new EventHandler(wizardStepManager_Finish);
            wizardNavigator.InitializeWizard();
        }

        /// <summary>
        /// DialogResult is true even when RunCommand failed; the failure shows only as ProcessId
        /// -1. Setting DialogResult requires the window to have been opened with ShowDialog.
        /// </summary>
        private void wizardStepManager_Finish(object sender, EventArgs e)
        {
            RunCommand();
            this.DialogResult = true;
            this.Close();
        }

        public IJob Job
        {
            get
            {
                return winCCWizardModel.Job;
            }
        }

        public AbstractRestoreOptions RestoreOptions
        {
            get
            {
                return winCCWizardModel.RestoreOptions;
            }
        }

        /// <summary>
        /// Picks the job call from WizType. Restore starts a restore and Mount starts a share. Any
        /// other type, such as WinCCMount, starts nothing and leaves ProcessId as the model already
        /// had it. Model is the same object as winCCWizardModel.
        /// </summary>
        private void RunCommand()
        {
            try
            {
                switch (winCCWizardModel.WizType)
                {
                    case WizardType.Restore:
                        Model.ProcessId = Model.Job.StartRestore(Model.RestoreOptions);
                        break;
                    case WizardType.Mount:
                        Model.ProcessId = Model.Job.StartShare(Model.RestoreOptions);
                        break;
                }
                
            }
            catch (Exception ex)
            {
                // -1 marks a failed start. The exception is logged and not rethrown, so Finish
                // still closes the window.
                Model.ProcessId = -1;
                LogManager.Logger.Error(ex, "Failed to run " + winCCWizardModel.WizType.ToString() + ": {0}", Model.Job.Name);
            }
        }

        void wizardStepManager_Exit(object sender, EventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Sets the title for the wizard type. Outside the classic Windows theme the window and
        /// button bar get the system control colors.
        /// </summary>
        public void ApplyTitleAndStyle()
        {
            // Mount and WinCCMount share the mount title; any other type keeps the title set in
            // the XAML.
            switch(winCCWizardModel.WizType)
            {
                case WizardType.Restore:
                    Title = Messages.RestoreWizardTitle;
                    break;
                case WizardType.Mount:
                case WizardType.WinCCMount:
                    Title = Messages.MountWizardTitle;
                    break;
                default:
                    break;
            }

            BrushConverter bc = new BrushConverter();
            Brush ab = (Brush)bc.ConvertFrom("#000000");

            // runningClassicWindowsOS is set by a field initializer, before the constructor body
            // runs.
            if (!runningClassicWindowsOS)
            {
                this.Background = SystemColors.ControlLightLightBrush;
                WizardButtonBar.Background = SystemColors.ControlBrush;
            }
        }

        public void SetWizardBannerIcon()
        {
            // GetHbitmap creates a GDI bitmap that the garbage collector does not free, so the
            // finally block deletes it even if the conversion throws; the using block disposes the
            // managed bitmap.
            using (System.Drawing.Bitmap capturedSqlLogo = TalviVel.UI.Shared.Resources.SharedResource.sql)
            {
                IntPtr hBitmap = capturedSqlLogo.GetHbitmap();
                try
                {
                    BitmapSource sqlLogo =
                        System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                            hBitmap,
                            IntPtr.Zero,
                            Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    DeleteObject(hBitmap);
                }
            }
        }

        /// <summary>
        /// Hiding sets the sidebar column to 0 and narrows the window by 160; showing restores 160
        /// and widens the window by the same amount.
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

        private void BannerIcon_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            HideShowWizardSidebar();
        }

        /// <summary>
        /// Whatever the exception, this queues the generic loading error and closes the window.
        /// args.ViewModelException must not be null, or GetType throws.
        /// </summary>
        private void viewModel_ExceptionThrown(object sender, ViewModelEventArgs args)
        {
            string message = string.Empty;
            Type type = args.ViewModelException.GetType();

            message = Messages.UnknownRestoreErrorLoadingDataWhenWizardWillClose;
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new CloseWithErrorMessageDelegate(CloseWithErrorMessage), message);
        }

        /// <summary>
        /// Keeps the web help topic in step with the billboard's active page, so that F1 in keyUp
        /// shows the current page's help.
        /// </summary>
        private void ActivePageChangedEvent(object sender, EventArgs a)
        {
            WebHelpManager.WebHelp.CurrentSetHelpTopicID = pnlBillboard.ActivePageHelpTopicID;
        }

        /// <summary>
        /// Unloads the resources loaded in OnSourceInitialized, and disposes the navigator only if
        /// loading created it.
        /// </summary>
        public void Dispose()
        {
            SharedResourceManager.UnloadApplicationResources();

            if (Dispatcher != null)
            {
                Dispatcher.UnhandledException -= Dispatcher_UnhandledException;
            }

            if (wizardNavigator != null)
            {
                wizardNavigator.Dispose();
            }
        }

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

        public WinCCWizardModel Model
        {
            get
            {
                return winCCWizardModel;
            }
        }

        /// <summary>
        /// Reads the model's ProcessId as set by RunCommand, which is -1 after a failed start.
        /// </summary>
        public int ProcessId
        {
            get { return Model.ProcessId; }
        }
        #endregion
    }
}
