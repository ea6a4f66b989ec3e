namespace TalviVel.WinCC.Bridge.Tests
{
    using System;
    using System.Linq;
    using Autofac;
    using NUnit.Framework;
    using TalviVel.Shared;
    using TalviVel.Shared.Constants;
    using TalviVel.Tests;
    using TalviVel.UI.Shared.Business;
    using TalviVel.UI.Shared.Business.Agents;
    using TalviVel.UI.Shared.Business.Agents.Configuration;
    using TalviVel.UI.Shared.Business.Common;
    using TalviVel.UI.Shared.Business.Jobs;
    using TalviVel.UI.Shared.Business.Jobs.Restore;
    using TalviVel.UI.Shared.Business.Processes;
    using TalviVel.UI.Shared.Business.Utils;

    /// <summary>
    /// The ComBridge jobs one step below ComBridge (which needs WPF): the same joins, from the container through
    /// UtilityHelper.BuildAgentUri and the agent factory down to the SOAP proxy, against the agent stand-in.
    /// </summary>
    [TestFixture]
    public class JobTests
    {
        private const string Seed = @"<AgentStandIn>
  <apiVersion>7</apiVersion>
  <systemInfo><systemName>AGENT1</systemName><type>Server</type><osType>Windows2019</osType><OperatingMode>Normal</OperatingMode><agentMajorVersion>8</agentMajorVersion><agentMinorVersion>90</agentMinorVersion></systemInfo>
  <agentConfiguration>
    <agentBehavior><networkDetectionInterval>60</networkDetectionInterval></agentBehavior>
    <bandwidthThrottling><disabled>true</disabled><maxBandwidth>0</maxBandwidth><daysOfWeek>0000000</daysOfWeek><startTime></startTime><endTime></endTime></bandwidthThrottling>
    <notification />
    <plugins><PluginSettings><id>MsSqlServerDB</id></PluginSettings><PluginSettings><id>VMwareVM</id></PluginSettings></plugins>
    <retentions><RetentionSettings><id>R1</id><name>Default</name><onlineDays>30</onlineDays><onlineCopies>7</onlineCopies></RetentionSettings></retentions>
  </agentConfiguration>
  <featureOptions><feature><field>CATALOG_PASSWORD_SUPPORT</field><value>true</value></feature></featureOptions>
  <liveFeatures><feature><field>CBFS_AVAILABILITY</field><value>Available</value></feature><feature><field>EXCHANGE_SERVER_MAPI_AVAILABILITY</field><value>Available</value></feature><feature><field>EXCHANGE_FILE_ANSI_MAPI_AVAILABILITY</field><value>Available</value></feature></liveFeatures>
  <credentials dataSource='MsSqlServerDB'><username>sa</username><password>sql-secret</password></credentials>
  <credentials dataSource='VMwareVM'><username>administrator</username><password>vc-secret</password><domain>vsphere.local</domain></credentials>
  <job><config><jobId>Docs:6f1c2a4e-0b1d-4c55-9a3e-1d2f3a4b5c6d</jobId><name>Docs</name><type>LocalFS</type><sources><JobSource><dataSource>LocalFile</dataSource></JobSource></sources><vaultComputerId>0a6b8d1e-2f3c-4d5e-8f90-a1b2c3d4e5f6</vaultComputerId></config><safeset id='1' /></job>
  <vault><settings><vaultComputerId>0a6b8d1e-2f3c-4d5e-8f90-a1b2c3d4e5f6</vaultComputerId></settings><features><feature><field>SupportRandomRestore</field><value>1</value></feature></features></vault>
</AgentStandIn>";

        private AgentStandInProcess standIn;

        private IAgentFactory agentFactory;

        [OneTimeSetUp]
        public void StartAgent()
        {
            this.standIn = new AgentStandInProcess(Seed);
            this.agentFactory = ContainerRegistration.InitializeContainer(null).Resolve<IAgentFactory>();
        }

        [OneTimeTearDown]
        public void StopAgent()
        {
            this.standIn.Dispose();
        }

        private IAgent GetAgent(int port)
        {
            return this.agentFactory.GetDirectAgent(UtilityHelper.BuildAgentUri("127.0.0.1", port, "SOAP"));
        }

        private static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        internal static AbstractRestoreOptions ShareOptions()
        {
            // As ComBridge.StartShare builds them.
            AbstractRestoreOptions options = new UI.Shared.Business.Jobs.Restore.Exchange.Exchange2010RestoreOptions();
            options.IsMount = true;
            options.MountOptions.MountTimeout = 30;
            options.SafesetLocation = new SafesetLocation(SafesetLocationType.Vault, null);
            options.SafesetId = 1;
            options.Password = "pw";
            return options;
        }

        [Test]
        public void AgentIsAvailableOnlyWhenItAnswers()
        {
            Assert.That(this.GetAgent(this.standIn.Port).Available, Is.True);
            Assert.That(() => this.GetAgent(FreePort()).Available, Throws.Exception);
        }

        [Test]
        public void SqlCredentialsAreAcceptedAndAWrongPasswordIsRefused()
        {
            IAgent agent = this.GetAgent(this.standIn.Port);
            Assert.That(agent.LoadAgentConfiguration().Plugins.HasPlugin(DataSourceType.MsSqlServerDB), Is.True);
            agent.VerifyCredentials(DataSourceType.MsSqlServerDB, new SQLCredentials("sa", "sql-secret", string.Empty, CredentialConsumer.MSSQL) { Instance = "SQL1" });
            var refused = Assert.Throws<PluginOptionsBusinessException>(() => agent.VerifyCredentials(DataSourceType.MsSqlServerDB, new SQLCredentials("sa", "wrong", string.Empty, CredentialConsumer.MSSQL)));
            Assert.That(refused.Reason, Is.EqualTo(PluginOptionsBusinessException.ReasonType.InvalidCredentials));
        }

        [Test]
        public void VSphereCredentialsAreAcceptedAndAWrongPasswordIsRefused()
        {
            var agentUri = UtilityHelper.BuildAgentUri("127.0.0.1", this.standIn.Port, "SOAP");
            Assert.That(this.agentFactory.GetDirectAgent(agentUri), Is.InstanceOf<IVsphereAgent>());
            var validator = new TalviVel.WinCC.Workflows.Code.TestvSphereCredentials();
            Assert.That(validator.Validate(IntPtr.Zero, this.agentFactory, agentUri, "vsphere.local", "administrator", "vc-secret", false), Is.True);
            Assert.That(validator.Validate(IntPtr.Zero, this.agentFactory, agentUri, "vsphere.local", "administrator", "wrong", false), Is.False);
        }

        [Test]
        public void AnAgentBelowTheApiVersionOfACallRefusesIt()
        {
            using (var olderAgent = new AgentStandInProcess(Seed.Replace("<apiVersion>7</apiVersion>", "<apiVersion>5</apiVersion>")))
            {
                IAgent agent = this.GetAgent(olderAgent.Port);
                Assert.That(() => agent.VerifyCredentials(DataSourceType.MsSqlServerDB, new SQLCredentials("sa", "sql-secret", string.Empty, CredentialConsumer.MSSQL)), Throws.Exception);
                var refused = Assert.Throws<AgentFeaturesBusinessException>(() => agent.GetMountCapabilityStatus(MountType.CBFS));
                Assert.That(((BamsException)refused.InnerException).RootCause.ErrorCode, Is.EqualTo(ErrorType.ERR_NOT_SUPPORTED));
            }
        }

        [Test]
        public void DownloadedCatalogProcessRunsToCompletion()
        {
            IAgent agent = this.GetAgent(this.standIn.Port);
            int processId = agent.DownloadCatalogForJobFromVault("Docs:6f1c2a4e-0b1d-4c55-9a3e-1d2f3a4b5c6d", new uint[] { 1 }, "pw");
            var progress = agent.LoadProgress(processId);
            for (int poll = 0; progress.IsAlive && poll < 10; poll++)
            {
                progress = agent.LoadProgress(processId);
            }

            Assert.That(progress.IsAlive, Is.False);
        }

        [Test]
        public void StartedShareIsListedWithItsProgress()
        {
            IAgent agent = this.GetAgent(this.standIn.Port);
            int processId = agent.StartShare(new JobReference("Docs:6f1c2a4e-0b1d-4c55-9a3e-1d2f3a4b5c6d"), ShareOptions());
            Assert.That(processId, Is.GreaterThan(0));
            Assert.That(agent.LoadProcessCollection().Select(p => p.ProcessId), Contains.Item(processId));

            var process = new Process(processId, agent);
            process.LoadProgress();
            Assert.That(process.Progress.StatusMessage, Is.Not.Empty);
        }

        [Test]
        public void CapabilitiesComeFromTheAgent()
        {
            IAgent agent = this.GetAgent(this.standIn.Port);
            Assert.That(agent.GetVaultFeatures("0a6b8d1e-2f3c-4d5e-8f90-a1b2c3d4e5f6").SupportRandomRestore, Is.True);
            Assert.That(agent.GetMountCapabilityStatus(MountType.CBFS), Is.EqualTo(MountCapabilityStatus.Available));
            Assert.That(agent.GetExchangeMapiCapabilityStatus(), Is.EqualTo(ExchangeMapiCapabilityStatus.RestoreToServerAvailable | ExchangeMapiCapabilityStatus.RestoreToFileAnsiAvailable));
            Assert.That(agent.SystemInfo.AgentType.EnumerationValue, Is.EqualTo(TalviVel.Shared.Constants.AgentType.Server));
            Assert.That(agent.AgentFeatures.SupportsSystemState, Is.True);
            using (var windows2000Agent = new AgentStandInProcess(Seed.Replace("Windows2019", "Windows2000")))
            {
                // A Windows 2000 agent offers system state only when it reports the option.
                Assert.That(this.GetAgent(windows2000Agent.Port).AgentFeatures.SupportsSystemState, Is.False);
            }
        }

        [Test]
        public void Windows1252StringTakesOnlyWindows1252Text()
        {
            Assert.That(new Windows1252String("Café €").ToString(), Is.EqualTo("Café €"));
            Assert.Throws<NotSupportedException>(() => new Windows1252String("日本"));
        }

        [Test]
        public void JobInfoLoadsByIdAndAnUnknownIdFails()
        {
            IAgent agent = this.GetAgent(this.standIn.Port);
            JobInfo info = agent.LoadJobInfoById("Docs:6f1c2a4e-0b1d-4c55-9a3e-1d2f3a4b5c6d");
            Assert.That(agent.LoadJob(info.JobReference).Name, Is.EqualTo("Docs"));
            var unknown = Assert.Throws<JobBusinessException>(() => agent.LoadJobInfoById("Missing:00000000-0000-0000-0000-000000000009"));
            Assert.That(unknown.Reason, Is.EqualTo(JobBusinessException.ReasonType.JobDoesNotExist));
        }
    }
}
