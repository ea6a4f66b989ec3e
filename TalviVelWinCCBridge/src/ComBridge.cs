namespace TalviVel.WinCC.Bridge
{
    using Autofac;
    using TalviVel.Shared.Constants;
    using TalviVel.UI.Shared.Business;
    using TalviVel.UI.Shared.Business.Agents;
    using TalviVel.UI.Shared.Business.Agents.Configuration;
    using TalviVel.UI.Shared.Business.Browsing;
    using TalviVel.UI.Shared.Business.Common;
    using TalviVel.UI.Shared.Business.Jobs;
    using TalviVel.UI.Shared.Business.Jobs.Log;
    using TalviVel.UI.Shared.Business.Jobs.Restore;
    using TalviVel.UI.Shared.Business.Processes;
    using TalviVel.UI.Shared.Business.Vaults;
    using TalviVel.UI.Shared.I18NBridge;
    using TalviVel.UI.Shared.Logging;
    using TalviVel.UI.Shared.Resources;
    using TalviVel.UI.Shared.Utility;
    using TalviVel.WinCC.UserControls.Code;
    using TalviVel.WinCC.Workflows;
    using TalviVel.WinCC.Workflows.Code;
    using TalviVel.WinCC.Workflows.Controls;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Net.Security;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Interop;
    using MessageBox = System.Windows.MessageBox;

    /// <summary>
    /// The bridge class for WinCC to provide a single access facility from COM to TalviVel.WinCC.Workflows as well as
    /// hide the STA requirements for the .NET 2.0 retired dialogs
    /// </summary>
    [ComVisible(true)]
    [Guid("8b3e6a52-4f1d-4c27-b9a0-3d5e7c1f2a64")]
    [ProgId("TalviVel.WinCC.Bridge.ComBridge")]
    public class ComBridge
    {
        /// <summary>
        /// SingleSessionApp of the central monitor main window. It is used to set as the owner
        /// window for all the WPF dialogs opened from this interface.
        /// </summary>
        private static IntPtr ownerWindowHandle;

        /// <summary>
        /// Cached agent certificates.
        /// </summary>
        private static Dictionary<Uri, X509Certificate2> agentCertificates = new Dictionary<Uri, X509Certificate2>();

        /// <summary>
        /// Lock object.
        /// </summary>
        private static object agentCertificatesLockObject = new object();

        /// <summary>
        /// Did the certificates change.
        /// </summary>
        private static bool haveCertificatesChanged = false;

        /// <summary>
        /// Name of Log file
        /// </summary>
        private const string LOG_FILE_NAME = "CentralControl";

        /// <summary>
        /// Source in WindowsEvent
        /// </summary>
        private const string EVENT_SOURCE = "CentralControl";

        /// <summary>
        /// Container for dependency injection
        /// </summary>
        private readonly IAgentFactory agentFactory;

        /// <summary>
        /// Initializes a new instance of the ComBridge class.
        /// </summary>
        public ComBridge()
            : this(ContainerRegistration.Container.Resolve<IAgentFactory>())
        {
        }

        /// <summary>
        /// Initializes a new instance of the ComBridge class.
        /// </summary>
        /// <param name="agentFactory">Agent Factory</param>
        public ComBridge(IAgentFactory agentFactory)
        {
            this.agentFactory = agentFactory;

            if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
            {
                return;
            }

            if (System.Windows.Application.Current == null)
            {
                new ManagedApplication();
                var app = System.Windows.Application.Current;
                app.MainWindow = new Window();
                app.MainWindow.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Initializes static members of the ComBridge class.
        /// </summary>
        static ComBridge()
        {
            ConfigureWebHelp();
            ConfigureLogging();
            ManagedWrapper.Initialize();

            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(ValidateServerCertificate);
        }

        /// <summary>
        /// Sets up the context sensitive help if it is not set yet.
        /// </summary>
        private static void ConfigureWebHelp()
        {
            if (WebHelpManager.WebHelp == null)
            {
                WebHelpManager.WebHelp = new ContextSensitiveHelp(ConfigurationManager.AppSettings["HelpTopicIndexLocation"]);
            }
        }

        /// <summary>
        /// Sets up the application logger. Falls back to the Windows event log if that fails.
        /// </summary>
        private static void ConfigureLogging()
        {
            try
            {
                LogManager.Logger = ContainerRegistration.Container.Resolve<Func<string, ILog>>()(LOG_FILE_NAME);
            }
            catch (Exception ex)
            {
                try
                {
                    if (!System.Diagnostics.EventLog.SourceExists(EVENT_SOURCE))
                    {
                        System.Diagnostics.EventLog.CreateEventSource(EVENT_SOURCE, "Application");
                    }

                    System.Diagnostics.EventLog.WriteEntry(EVENT_SOURCE, "Fail to initailize application logger." + ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets the owner window for all the dialogs opened from this interface.
        /// </summary>
        /// <param name="ownerWindowHandle">Handle of the owner window.</param>
        public void Initialize(IntPtr ownerWindowHandle)
        {
            try
            {
                ComBridge.ownerWindowHandle = ownerWindowHandle;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Pre-JIT Compiles methods to make code startup faster.
        /// </summary>
        private void PreCompileToImproveDialogOpeningPerformance()
        {
            var thread = new Thread(() =>
            {
                try
                {
                    var preJitCompiler = new PreJitCompiler();
                    preJitCompiler.PreCompileAssemblies(new[] { "TalviVel.Shared.dll", "WinCC.Workflows", "UI.Shared.Business", "UI.Shared.DataAccess", "UI.Shared.Logging", "UI.Shared.Utility", "UI.Shared.WizardFramework" });
                    VRARestoreWizard.PreJitCompile();
                    ProcessProgressMonitor.PreJitCompile();

                    LogManager.Logger.Trace("ComBridge: Precompiled");
                }
                catch (Exception ex)
                {
                    LogManager.Logger.Error(ex, "ComBridge: Failed to precompile");
                }
            });

            thread.IsBackground = true;
            thread.TrySetApartmentState(ApartmentState.STA);
            thread.Priority = ThreadPriority.Lowest;

            thread.Start();
        }

        /// <summary>
        /// Retrieves the certificate for the specified agent.
        /// </summary>
        /// <param name="agentAddress">The agent's address</param>
        /// <param name="agentPort">The agent's port</param>
        /// <returns>The certificate</returns>
        public string GetCertificate(string agentAddress, int agentPort)
        {
            try
            {
                lock (agentCertificatesLockObject)
                {
                    var agentUri = UtilityHelper.BuildAgentUri(agentAddress, agentPort, DirectConsoleMode.Wcf.ToString());

                    if (agentCertificates.ContainsKey(agentUri))
                    {
                        var certificate = agentCertificates[agentUri];
                        return Convert.ToBase64String(certificate.GetRawCertData());
                    }
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);

                // let the null propagate down.
                return string.Empty;
            }
        }

        /// <summary>
        /// Sets the certificate for the specified agent.
        /// </summary>
        /// <param name="agentAddress">The agent's address</param>
        /// <param name="agentPort">The agent's port</param>
        /// <param name="certificate">The certificate</param>
        public void SetCertificate(string agentAddress, int agentPort, string certificate)
        {
            try
            {
                if (!string.IsNullOrEmpty(certificate))
                {
                    lock (agentCertificatesLockObject)
                    {
                        X509Certificate2 certificateAsObject = new X509Certificate2(Convert.FromBase64String(certificate));
                        var agentUri = UtilityHelper.BuildAgentUri(agentAddress, agentPort, DirectConsoleMode.Wcf.ToString());
                        agentCertificates[agentUri] = certificateAsObject;  
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);

                // let the null propagate down.
            }
        }

        /// <summary>
        /// Determines if the certificates have changed.
        /// </summary>
        /// <returns>true if the certificates have changed</returns>
        public bool HaveCertificatesChanged()
        {
            // isolate wcf and central control
            return ComBridge.haveCertificatesChanged;
        }

        /// <summary>
        /// Clears the certificates.
        /// </summary>
        public void ClearCertificates()
        {
            try
            {
                haveCertificatesChanged = false;
                lock (agentCertificatesLockObject)
                {
                    agentCertificates.Clear();
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);

                // let the null propagate down.
            }
        }

        #region Wizards

        /// <summary>
        /// Getting job info from Agent
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="jobId">The jobId. The format for JobId is NAME:GUID.</param>
        /// <param name="wizardModel">wizardModel to save JobInfo</param>
        /// <returns>True if the job info was loaded into the wizard model.</returns>
        private bool GetJobInfo(string agentAddress, int port, string directConsoleMode, string jobId, ref WinCCWizardModel wizardModel)
        {
            wizardModel.AgentFactory = this.GetAgentFactory();
            wizardModel.AgentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
            wizardModel.Agent = wizardModel.AgentFactory.GetDirectAgent(wizardModel.AgentUri);

            JobInfo info = wizardModel.Agent.LoadJobInfoById(jobId);
            wizardModel.Job = wizardModel.Agent.LoadJob(info.JobReference);
            wizardModel.JobId = jobId;
            wizardModel.Plugin = (JobTypeName)info.JobType.EnumerationValue;

            if (wizardModel.Plugin.Equals(JobTypeName.VSphere))
            {
                var options = wizardModel.Agent.LoadAgentConfiguration().Plugins.VSphereOptions;

                if (null == options)
                {
                    return false;
                }

                options.TestCredentials();
            }

            return true;
        }

        /// <summary>
        /// Opens the mount wizard.
        /// </summary>
        /// <param name="agentAddress">The agent address.</param>
        /// <param name="port">The port.</param>
        /// <param name="directConsoleMode">The direct console mode.</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <param name="domain">The domain.</param>
        /// <param name="processId">The process id.</param>
        /// <returns>
        /// <c>true</c> if the process id was successfully returned, <c>false</c> otherwise.
        /// If <c>false</c> the process id should not be used.
        /// </returns>
        public bool OpenMountWizard(string agentAddress, int port, string directConsoleMode, string user, string password, string domain, out int processId)
        {
            bool isSuccessful = false;
            processId = 0;

            var wizmodel = new WinCCWizardModel();
            wizmodel.AgentFactory = GetAgentFactory();
            wizmodel.AgentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
            wizmodel.User = user;
            wizmodel.Password = password;
            wizmodel.Domain = domain;
            wizmodel.WizType = WizardType.WinCCMount;

            try
            {
                using (var winccWizard = new WinCCWizard(wizmodel))
                {
                    var helper = new WindowInteropHelper(winccWizard);
                    helper.Owner = ownerWindowHandle;
                    winccWizard.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    isSuccessful = winccWizard.ShowDialog() ?? false;
                    processId = winccWizard.ProcessId;
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
                MessageBox.Show(ex.ToString());
            }

            return isSuccessful;
        }

        /// <summary>
        /// Opens a wizard to help the user select a job to restore from.
        /// </summary>
        /// <param name="agentAddress">The address of the agent.</param>
        /// <param name="port">The port of the agent.</param>
        /// <param name="directConsoleMode">The direct console mode (WCF or Soap).</param>
        /// <param name="user">The user account to use.</param>
        /// <param name="password">The password to use.</param>
        /// <param name="domain">The domain to use.</param>
        /// <param name="jobName">The returned job name.</param>
        /// <returns>Returns true if successful, false otherwise.</returns>
        public bool SelectJobToRestoreWizard(string agentAddress, int port, string directConsoleMode, string user, string password, string domain, out string jobName)
        {
            bool isSuccessful = false;
            jobName = string.Empty;

            var wizmodel = new WinCCWizardModel();
            wizmodel.AgentFactory = this.GetAgentFactory();
            wizmodel.AgentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
            wizmodel.User = user;
            wizmodel.Password = password;
            wizmodel.Domain = domain;
            wizmodel.WizType = WizardType.SelectJobToRestore;

            try
            {
                using (var winccWizard = new WinCCWizard(wizmodel))
                {
                    var helper = new WindowInteropHelper(winccWizard);
                    helper.Owner = ownerWindowHandle;
                    winccWizard.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    isSuccessful = winccWizard.ShowDialog() ?? false;

                    var mountSelectJobViewModel = wizmodel.ViewModels[typeof(MountSelectJobViewModel).Name] as MountSelectJobViewModel;

                    if (isSuccessful && null != mountSelectJobViewModel && null != mountSelectJobViewModel.SelectedJob)
                    {
                        var jobId = mountSelectJobViewModel.SelectedJob.JobReference.JobId;
                        var index = jobId.IndexOf(':');

                        if (index > -1)
                        {
                            jobName = jobId.Substring(0, index);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
                MessageBox.Show(ex.ToString());
            }

            return isSuccessful;
        }

        /// <summary>
        /// Opens the restore wizard.
        /// </summary>
        /// <param name="agentAddress">The agent address.</param>
        /// <param name="port">The port.</param>
        /// <param name="directConsoleMode">The direct console mode.</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <param name="domain">The domain.</param>
        /// <param name="jobId">The job id.</param>
        /// <param name="plugin">plugin type.</param>
        /// <param name="processId">The process id.</param>
        /// <returns><c>true</c> if wizard completed successful, <c>false</c> otherwise.</returns>
        public bool OpenRestoreWizard(string agentAddress, int port, string directConsoleMode, string user, string password, string domain, string jobId, string plugin, out int processId, out int mode)
        {
            bool isSuccessful = false;
            ProcessMode processMode = ProcessMode.VSMP_PROG_RESTORE; // hard-coded until Restore is impelemented
            mode = (int)processMode; // make caller feel happy by not returning null, even if not successful
            processId = 0;

            var wizmodel = new WinCCWizardModel();
            wizmodel.User = user;
            wizmodel.Password = password;
            wizmodel.Domain = domain;
            wizmodel.WizType = WizardType.Restore;

            mode = (int)ProcessMode.VSMP_PROG_RESTORE;  // initial value

            try
            {
                if (!this.GetJobInfo(agentAddress, port, directConsoleMode, jobId, ref wizmodel)
                    || (plugin.Length > 0 && !((JobTypeName)Enum.Parse(typeof(JobTypeName), plugin, true)).Equals(wizmodel.Plugin)))
                {
                    MessageBox.Show(SharedResource.NotSupportedPluginForRestore, "ERROR");
                    return false;
                }
            }
            catch (PluginOptionsBusinessException pobEx)
            {
                MessageBox.Show(UtilityHelper.GetMessageByPluginOptionsBusinessException(pobEx.Reason), "ERROR");
                return false;
            }
            catch (JobBusinessException)
            {
                MessageBox.Show(String.Format(SharedResource.LoadJobIDFailed, jobId), "ERROR");
                return false;
            }
            catch (ArgumentException argEx)
            {
                string msg = argEx.ParamName == "credentials" ? SharedResource.Missing_Credentials : String.Format(SharedResource.ComBridgeInvalidPlugin, plugin, argEx.Message);
                MessageBox.Show(msg, "ERROR");
                return false;
            }

            if (wizmodel.Plugin == JobTypeName.VSphere)
            {
                isSuccessful = this.OpenVRARestoreWizard(wizmodel.AgentFactory, wizmodel.AgentUri, wizmodel.JobId, out processId, out processMode);
                mode = (int)processMode;
            }
            else
            {
                isSuccessful = this.OpenWinCCWizard(wizmodel, out processId);
                mode = (int)wizmodel.WizType;
            }

            return isSuccessful;
        }

        /// <summary>
        /// Opens the Vault to Agent restore wizard.
        /// </summary>
        /// <param name="agentFactory">The agent factory.</param>
        /// <param name="agentUri">The agent URI.</param>
        /// <param name="jobId">The job id.</param>
        /// <param name="processId">The processid.</param>
        /// <param name="mode">The process command types.</param>
        /// <returns>The vault to agent restore wizard model.</returns>
        public bool OpenVRARestoreWizard(IAgentFactory agentFactory, Uri agentUri, string jobId, out int processId, out ProcessMode mode)
        {
            bool isSuccessful = false;
            processId = 0;
            mode = ProcessMode.VSMP_PROG_RESTORE;

            try
            {
                using (VRARestoreWizard vraRestorewizard = new VRARestoreWizard(agentFactory, agentUri, jobId))
                {
                    var internalHelper = new WindowInteropHelper(vraRestorewizard);
                    internalHelper.Owner = ownerWindowHandle;
                    vraRestorewizard.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    // navigate ui
                    isSuccessful = vraRestorewizard.ShowDialog() ?? false;

                    // customer view result
                    processId = vraRestorewizard.GetProcessId();
                    mode = this.ConvertProcessCommandTypeToVSMPConstants(vraRestorewizard.RestoreWizardSession.ProcessCommandType);
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
                MessageBox.Show(ex.ToString());
            }

            return isSuccessful;
        }

        private ProcessMode ConvertProcessCommandTypeToVSMPConstants(ProcessCommandType commandType)
        {
            ProcessMode process;
            switch (commandType)
            {
                case ProcessCommandType.Restore:
                    process = ProcessMode.VSMP_PROG_RESTORE;
                    break;
                case ProcessCommandType.Mount:
                    process = ProcessMode.VSMP_PROG_MOUNT;
                    break;
                case ProcessCommandType.Other:
                    process = ProcessMode.VSMP_PROG_OTHER;
                    break;
                case ProcessCommandType.Backup:
                default:
                    process = ProcessMode.VSMP_PROG_BACKUP;
                    break;
            }
            return process;
        }

        /// <summary>
        /// Opens the WinCC Wizard
        /// </summary>
        /// <param name="wizardModel">Plugin model</param>
        /// <returns>True if successfully opened the WinCC wizard.</returns>
        public bool OpenWinCCWizard(WinCCWizardModel wizardModel, out int processId)
        {
            bool isSuccessful = false;
            processId = 0;
                        
            try
            {
                using (var winccWizard = new WinCCWizard(wizardModel))
                {
                    var helper = new WindowInteropHelper(winccWizard);
                    helper.Owner = ownerWindowHandle;
                    winccWizard.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                    isSuccessful = winccWizard.ShowDialog() ?? false;
                    processId = winccWizard.ProcessId;
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
                MessageBox.Show(ex.ToString());
            }

            return isSuccessful;
        }
        #endregion

        #region Browse

        /// <summary>
        /// Show location selection from Agent
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="domain">Logon credentials to authenticate with the agent and to access resources on the agent. Domain.</param>
        /// <param name="user">Logon credentials to authenticate with the agent and to access resources on the agent. Username.</param>
        /// <param name="password">Logon credentials to authenticate with the agent and to access resources on the agent. Password.</param>
        /// <param name="selection">If successful returns the selected location.</param>
        /// <returns>If successful returns True and udpates the out parameter to hold the location selected.</returns>
        public bool BrowseAlternateSafesetLocation(string agentAddress, int port, string directConsoleMode, string domain, string user, string password, ref string selection)
        {
            bool? result = false;

            try
            {
                IAgentFactory factory = this.GetAgentFactory();
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                IAgent agent = factory.GetDirectAgent(agentUri);

                BrowseDialogModel model = new BrowseDialogModel(agent);
                Window browse = new TalviVel.WinCC.Workflows.Controls.Browse(agent, model);

                var helper = new WindowInteropHelper(browse);
                helper.Owner = ownerWindowHandle;
                browse.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                result = browse.ShowDialog();

                if (result == true)
                {
                    INode node = model.SelectedNode;

                    if (node != null)
                    {
                        selection = node.DisplayPath;
                    }
                    else
                    {
                        LogManager.Logger.Error("TalviVel.WinCC.Bridge.ComBridge.BrowseAlternateSafesetLocation: BrowseDialogModel has a null SelectedNode after selection");
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
                MessageBox.Show(ex.ToString());
            }

            return result ?? false;
        }

        /// <summary>
        /// Determine if a string is a compatible with our Windows1252String class
        /// </summary>
        /// <param name="str">The string</param>
        /// <returns>True if string is compatible with Windows1252String, false otherwise</returns>
        public bool IsWindows1252String(string str)
        {
            bool result = false;
            try
            {
                new Windows1252String(str);
                result = true;
            }
            catch (NotSupportedException ex)
            {
                LogManager.Logger.Warning(ex);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
            }

            return result;        
        }
        #endregion
                
        #region Credentials

        /// <summary>
        /// Determines if the host is available
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <returns>True/false if agent can be communicated with</returns>
        public bool IsAgentAvailable(string agentAddress, int port, string directConsoleMode)
        {
            bool result = false;

            try
            {
                IAgentFactory factory = this.GetAgentFactory();
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                IAgent agent = factory.GetDirectAgent(agentUri);
                result = agent.Available;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning(ex);
            }

            return result;
        }

        /// <summary>
        /// Gets an agent
        /// </summary>
        /// <returns>An agent</returns>
        private IAgentFactory GetAgentFactory()
        {
            return this.agentFactory;
        }

        /// <summary>
        /// Determines whether the specified certificate is valid.
        /// 
        /// A certificate that does not pass the normal check is accepted for https requests when no certificate
        /// is known yet for the agent address, and is then remembered for that address, so that changed
        /// certificates can be detected by the caller. Once a certificate is known for an address, only that
        /// certificate is accepted for it.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="certificate">The certificate.</param>
        /// <param name="chain">The chain.</param>
        /// <param name="errors">The errors.</param>
        /// <returns>true if valid, false otherwise.</returns>
        private static bool ValidateServerCertificate(
              object sender,
              X509Certificate certificate,
              X509Chain chain,
              SslPolicyErrors errors)
        {
            if (errors == SslPolicyErrors.None)
            {
                return true;
            }

            //// API should enfore RemoteCertificateChainErrors only
            //// but leave the check here for api evolving in the future
            //// Fail if there is an error other than RemoteCertificateChainErrors
            if (!(sender is HttpWebRequest))
            {
                throw new InvalidOperationException("Only https connections are supported");
            }

            HttpWebRequest request = (HttpWebRequest)sender;

            X509Certificate2 cert2 = new X509Certificate2(certificate);

            //// Next, check if the cert has been previously handled
            lock (agentCertificatesLockObject)
            {
                X509Certificate2 knownCertificate;
                if (agentCertificates.TryGetValue(request.Address, out knownCertificate))
                {
                    //// Only the certificate accepted before is valid for this address
                    return knownCertificate.RawData.SequenceEqual(cert2.RawData);
                }

                agentCertificates[request.Address] = cert2;

                ComBridge.haveCertificatesChanged = true;
                return true;
            }
        }

        /// <summary>
        /// Validates the credentials for consumer
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="credentialConsumer">The consumer for the plugin credentials such as royal_exchange, royal_sql, royal_remote...</param>
        /// <param name="domain">Logon credentials to authenticate with the agent and to access resources on the agent.  Domain.</param>
        /// <param name="user">Logon credentials to authenticate with the agent and to access resources on the agent.  Username.</param>
        /// <param name="password">Logon credentials to authenticate with the agent and to access resources on the agent.  Password.</param>
        /// <param name="instance">Which SQL Server instance to authenticate with.</param>
        /// <returns>True/false if successful.</returns>
        public bool ValidateCredentialsForSQL(string agentAddress, int port, string directConsoleMode, string credentialConsumer, string domain, string user, string password, string instance)
        {
            bool isSuccessful = false;

            try
            {
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                IAgent agent = this.GetAgentFactory().GetDirectAgent(agentUri);
                var config = agent.LoadAgentConfiguration();

                if (config.Plugins.HasPlugin(DataSourceType.MsSqlServerDB))
                {
                    var sqlCredentialConsumer = EnumParser.Parse<CredentialConsumer>(credentialConsumer, CredentialConsumer.Unknown);
                    SQLCredentials credentials = new SQLCredentials(user, password, domain, sqlCredentialConsumer);
                    credentials.Instance = instance;
                    agent.VerifyCredentials(DataSourceType.MsSqlServerDB, credentials);
                    isSuccessful = true;
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(null, Messages.CredentialsTestOk, Messages.CredentialsTestTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (PluginOptionsBusinessException ex)
            {
                MessageBox.Show(UtilityHelper.GetMessageByPluginOptionsBusinessException(ex.Reason), "ERROR");
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ": " + agentAddress, "ERROR");
                LogManager.Logger.Error(ex);
            }

            return isSuccessful;
        }

        /// <summary>
        /// Validates the credentials for VMware.
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="domain">Logon credentials to authenticate with the agent and to access resources on the agent.  Domain.</param>
        /// <param name="user">Logon credentials to authenticate with the agent and to access resources on the agent.  Username.</param>
        /// <param name="password">Logon credentials to authenticate with the agent and to access resources on the agent.  Password.</param>
        /// <returns>True/false if successful.</returns>
        public bool TestvSphereCredentials(string agentAddress, int port, string directConsoleMode, string domain, string user, string password)
        {
            bool isSuccessful = false;

            try
            {
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                IAgent agent = this.GetAgentFactory().GetDirectAgent(agentUri);
                var config = agent.LoadAgentConfiguration();

                if (config.Plugins.HasPlugin(DataSourceType.VMwareVM))
                {
                    isSuccessful = this.ToValidatevSphereCredentials(agentAddress, port, directConsoleMode, domain, user, password, true);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(null, Messages.CredentialsTestOk, Messages.CredentialsTestTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (PluginOptionsBusinessException ex)
            {
                MessageBox.Show(UtilityHelper.GetMessageByPluginOptionsBusinessException(ex.Reason), "ERROR");
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ": " + agentAddress, "ERROR");
                LogManager.Logger.Error(ex);
            }

            return isSuccessful;
        }

        /// <summary>
        /// Validates the credentials for VMware.
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="domain">Logon credentials to authenticate with the agent and to access resources on the agent.  Domain.</param>
        /// <param name="user">Logon credentials to authenticate with the agent and to access resources on the agent.  Username.</param>
        /// <param name="password">Logon credentials to authenticate with the agent and to access resources on the agent.  Password.</param>
        /// <returns>True/false if successful.</returns>
        public bool ValidatevSphereCredentials(string agentAddress, int port, string directConsoleMode, string domain, string user, string password)
        {
            bool isSuccessful = false;

            try
            {
                isSuccessful = this.ToValidatevSphereCredentials(agentAddress, port, directConsoleMode, domain, user, password, false);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
            }

            return isSuccessful;
        }

        /// <summary>
        /// Validates the vSphere credentials on the agent.
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP.</param>
        /// <param name="domain">Domain.</param>
        /// <param name="user">Username.</param>
        /// <param name="password">Password.</param>
        /// <param name="showMessageIfValid">Whether to show a message when the credentials are valid.</param>
        /// <returns>True/false if successful.</returns>
        private bool ToValidatevSphereCredentials(string agentAddress, int port, string directConsoleMode, string domain, string user, string password, bool showMessageIfValid)
        {
            IAgentFactory factory = this.GetAgentFactory();
            Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
            return new TalviVel.WinCC.Workflows.Code.TestvSphereCredentials().Validate(ownerWindowHandle, factory, agentUri, domain, user, password, showMessageIfValid);
        }
        #endregion

        #region Networking

        /// <summary>
        /// Sets the proxy URI for web service requests.
        /// </summary>
        /// <param name="proxyUri">URI of the proxy, i.e., "127.0.0.1:22123"</param>
        public void SetWebServiceProxy(string proxyUri)
        {
            try
            {
                //// Do not bypass local
                WebRequest.DefaultWebProxy = new WebProxy(proxyUri, false);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Sends a request to the agent to download the catalog for a set of safesets from a Vault.
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="jobId">The jobId. The format for JobId is NAME:GUID.</param>
        /// <param name="safesetId">The safeset id. If -1 downloads latest catalog.</param>
        /// <param name="safesetPassword">The password for this safeset.</param>
        /// <returns>True/false if successful.</returns>
        public bool DownloadCatalogFromVault(string agentAddress, int port, string directConsoleMode, string jobId, uint safesetId, string safesetPassword)
        {
            try
            {
                IAgentFactory factory = this.GetAgentFactory();
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                IAgent agent = factory.GetDirectAgent(agentUri);

                // download catalog
                var processId = agent.DownloadCatalogForJobFromVault(jobId, new uint[] { safesetId }, safesetPassword);
                var progress = agent.LoadProgress(processId);
                while (progress.IsAlive)
                {
                    Thread.Sleep(1000);
                    progress = agent.LoadProgress(processId);
                }

                return true;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
            }

            return false;
        }
        #endregion

        #region Monitoring

        /// <summary>
        /// Opens a dialog to show progress of a process
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="processId">The process id.</param>
        /// <returns>True if successfully opened, false otherwise.</returns>
        public bool OpenProcessMonitor(string agentAddress, int port, string directConsoleMode, int processId)
        {
            bool? result = false;

            try
            {
                IAgentFactory factory = this.GetAgentFactory();
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);

                Window monitor = new ProcessProgressMonitor(factory, agentUri, processId);

                var helper = new WindowInteropHelper(monitor);
                helper.Owner = ownerWindowHandle;
                monitor.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                result = monitor.ShowDialog();
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
                MessageBox.Show(ex.ToString());
            }

            return result ?? false;
        }

        /// <summary>
        /// Loads list of agent processes .
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="processesXml">xml translation of agent process collection, starting with process element</param>
        /// <returns>True if process collection could be loaded. False otherwise</returns>
        public bool LoadAgentProcesses(string agentAddress, int port, string directConsoleMode, out string processesXml)
        {
            StringBuilder builder = new StringBuilder(string.Empty);
            bool success = false;

            try
            {
                IAgentFactory factory = this.GetAgentFactory();
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                ReadOnlyCollection<Process> processes = factory.GetDirectAgent(agentUri).LoadProcessCollection();

                builder.Append("<processes>");

                foreach (Process process in processes)
                {
                    string tempProcessXml = string.Format("<processid>{0}</processid><jobname>{1}</jobname><commandname>{2}</commandname><status>{3}</status>", process.ProcessId, System.Security.SecurityElement.Escape(process.JobName), System.Security.SecurityElement.Escape(process.Command.ToString()), System.Security.SecurityElement.Escape(process.Progress.Status.ToString()));
                    builder.Append("<process>");
                    builder.Append(tempProcessXml);
                    builder.Append("</process>");
                }

                builder.Append("</processes>");
                success = true;
            }
            catch (Exception ex)
            {
                // if fails, show exception message instead xml
                LogManager.Logger.Warning(ex);
                builder = new StringBuilder(string.Format("<error>{0}</error>", ex.Message));
            }

            processesXml = builder.ToString();
            return success;
        }

        /// <summary>
        /// Gets the progress status message of a process. 
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="processId">Process id.</param>
        /// <param name="progressStatus">process progress status message.</param>
        /// <returns>true if successful</returns>
        public bool LoadAgentProcessProgress(string agentAddress, int port, string directConsoleMode, int processId, out string progressStatus)
        {
            bool success = false;
            progressStatus = string.Empty;

            try
            {
                IAgentFactory factory = this.GetAgentFactory();
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                IAgent agent = factory.GetDirectAgent(agentUri);

                Process process = new Process(processId, agent);
                process.LoadProgress();
                progressStatus = process.Progress.StatusMessage;

                success = true;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning(ex);
            }

            return success;
        }
        #endregion 

        #region Restore

        /// <summary>
        /// Starts the mount process/share agent.
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="jobId">The jobId. The format for JobId is NAME:GUID.</param>
        /// <param name="safesetId">The safesetid. If -1 mounts latest.</param>
        /// <param name="password">The safeset password.</param>
        /// <param name="mountTimeout">The mount timeout.</param>
        /// <param name="enableBandwidthThrottling">Enable agent's bandwidth throttling settings.</param>
        /// <param name="processId">The process id.</param>
        /// <returns>true if successfully returned a process id, false otherwise.</returns>
        public bool StartShare(string agentAddress, int port, string directConsoleMode, string jobId, uint safesetId, string password, uint mountTimeout, bool enableBandwidthThrottling, out int processId)
        {
            bool successful = false;
            processId = 0;

            try
            {
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                IAgent agent = this.GetAgentFactory().GetDirectAgent(agentUri);
                JobReference job = new JobReference(jobId);

                AbstractRestoreOptions options = new UI.Shared.Business.Jobs.Restore.Exchange.Exchange2010RestoreOptions();
                options.IsMount = true;
                options.MountOptions.MountTimeout = mountTimeout;
                options.SafesetLocation = new UI.Shared.Business.Jobs.Restore.SafesetLocation(UI.Shared.Business.Jobs.Restore.SafesetLocationType.Vault, null);
                options.SafesetId = safesetId;
                options.Password = password;
                options.EnableBandwidthThrottling = enableBandwidthThrottling;
                options.LogToFile = true;
                options.LogDetailLevel = LogDetailLevel.Summary;
                processId = agent.StartShare(job, new AbstractRestoreOptions[] { options });
                successful = true;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning(ex);
            }

            return successful;
        }
               
        /// <summary>
        /// Determines if the vault supports mounting or this version of agent.
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="vaultComputerId">The vault's computer id.</param>
        /// <param name="errMsg">The error message if not supported.</param>
        /// <returns>-1 if exception, 0 if no , 1 if yes</returns>
        public int DoesVaultSupportMount(string agentAddress, int port, string directConsoleMode, string vaultComputerId, ref string errMsg)
        {
            try
            {
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                IAgent agent = this.GetAgentFactory().GetDirectAgent(agentUri);
                VaultFeatures vaultFeatures = agent.GetVaultFeatures(vaultComputerId);

                errMsg = (vaultFeatures.SupportRandomRestore ? 
                    string.Empty : SharedResource.TheVaultVersionDoesNotSupportMounting);
                return vaultFeatures.SupportRandomRestore ? 1 : 0;
            }
            catch (Exception ex)
            {
                errMsg = SharedResource.FailedToLoadVaultFeatures;
                LogManager.Logger.Warning(ex);
                return -1;
            }
        }

        /// <summary>
        /// Gets the liveness of the Agent's CBFS client.  Setp
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <param name="errMsg">Error message</param>
        /// <returns>Status value; the number of status values on error.</returns>
        /// 0 is OK
        /// 1 is Driver not in package
        /// 2 is Driver is not available
        /// 3 is Driver is not licensed
        /// 4 is Driver cannot be installed
        /// 5 is Driver failed to load
        public int LoadAgentCBFSMountLiveFeatureStatus(string agentAddress, int port, string directConsoleMode, ref string errMsg)
        {
            int errorValue = Enum.GetValues(typeof(MountCapabilityStatus)).Length;

            try
            {
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                IAgent agent = this.GetAgentFactory().GetDirectAgent(agentUri);
                var status = agent.GetMountCapabilityStatus(MountType.CBFS);
                errMsg = RestoreWizardSequence.GetMountCapabilityStringFromStatus(status);
                return (int)status;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning(ex);
                errMsg = SharedResource.CBFSException;
                return errorValue;
            }
        }

        /// <summary>
        /// Get the Agent's capability of performing MAPI live restore. 
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <returns>ExchangeMapiCapabilityStatus value: </returns>
        ///// 0 is OK
        ///// 1 is only clean restore
        ///// 2 is only metabase restore is supported
        ///// 4 is only additive restore
        ///// all other cases: mapi live restore is not available on the agent
        public uint LoadAgentMapiRestoreCapability(string agentAddress, int port, string directConsoleMode)
        {
            uint errorStatus = (int)ExchangeMapiCapabilityStatus.RestoreNotAvailable;

            try
            {
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                IAgent agent = this.GetAgentFactory().GetDirectAgent(agentUri);
                var status = agent.GetExchangeMapiCapabilityStatus();
                return (uint)status;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning(ex);
                return errorStatus;
            }
        }

        /// <summary>
        /// Gets the agent type
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">Can be set to WCF or SOAP. WCF is the faster of the two and advised in most cases.</param>
        /// <returns>Int matching Monitor.AgentType enumeration. Less than 0 is error.</returns>
        public int LoadAgentType(string agentAddress, int port, string directConsoleMode)
        {
            int errorValue = -1;

            try
            {
                Uri agentUri = UtilityHelper.BuildAgentUri(agentAddress, port, directConsoleMode);
                IAgent agent = this.GetAgentFactory().GetDirectAgent(agentUri);
                return (int)agent.SystemInfo.AgentType.EnumerationValue;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning(ex);
                return errorValue;
            }
        }

        /// <summary>
        /// Gets the status of GRA.
        /// </summary>
        /// <param name="errMsg">The error message.</param>
        /// <returns>
        /// -1 Unknown
        /// 0 GRA is not supported
        /// 1 GRA is supported, but not running
        /// 2 GRA is supported, but it's in an unknown state
        /// 3 GRA is supported and running
        /// 4 GRA interface should be avaiable, but there was an error trying to connect
        /// </returns>
        public int GetGRAStatus(ref string errMsg)
        {
            Base3PartyApp granularRestoreApp = new GrtExchange();
            return (int)granularRestoreApp.Status(ref errMsg);
        }
        #endregion 
    }
}
