namespace TalviVel.WinCC.Bridge.Tests
{
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Autofac;
    using NUnit.Framework;
    using TalviVel.Tests;
    using TalviVel.UI.Shared.Business;
    using TalviVel.UI.Shared.Business.Agents;
    using TalviVel.UI.Shared.Business.Browsing;
    using TalviVel.UI.Shared.Business.Jobs;
    using TalviVel.UI.Shared.Business.Utils;
    using TalviVel.WinCC.UserControls.Code;
    using TalviVel.WinCC.UserControls.Resources;
    using TalviVel.WinCC.Workflows.Code;

    /// <summary>
    /// ComBridge.BrowseAlternateSafesetLocation and OpenProcessMonitor one step below their windows, against the agent
    /// stand-in with the shipped seed.
    /// </summary>
    [TestFixture]
    public class BrowseAndMonitorTests
    {
        private AgentStandInProcess standIn;

        private IAgent agent;

        [SetUp]
        public void StartAgent()
        {
            this.standIn = new AgentStandInProcess(File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "AgentStandIn.xml")));
            IAgentFactory factory = ContainerRegistration.InitializeContainer(null).Resolve<IAgentFactory>();
            this.agent = factory.GetDirectAgent(UtilityHelper.BuildAgentUri("127.0.0.1", this.standIn.Port, "SOAP"));
        }

        [TearDown]
        public void StopAgent()
        {
            this.standIn.Dispose();
        }

        [Test]
        public void BrowseDialogPicksAFolderOfADriveOfTheAgent()
        {
            var model = new BrowseDialogModel(this.agent);

            // As the Browse window loads its tree, and its tree view expands a drive and selects a folder.
            var drive = (IContainerNode)this.agent.GetAlternateSafesetLocationBrowseTree().RootNodes.Single();
            drive.Open();
            model.SelectedNode = drive.Children.Single();

            Assert.That(model.SelectedNode.DisplayPath, Is.EqualTo(@"C:\Safesets\"));
            Assert.That(HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.BrowseDialog), Is.GreaterThan(0));
        }

        [Test]
        public void ProcessMonitorShowsAShareUntilItIsStopped()
        {
            int processId = this.agent.StartShare(new JobReference("Documents:6f1c2a4e-0b1d-4c55-9a3e-1d2f3a4b5c6d"), JobTests.ShareOptions());
            var monitor = new ProcessInformationViewModel(this.agent, processId);
            monitor.StartMonitoring();
            for (int wait = 0; monitor.SharePaths == null && wait < 50; wait++)
            {
                Thread.Sleep(100);
            }

            Assert.That(monitor.SharePaths, Does.StartWith(@"\\STANDIN\Documents-"));
            Assert.That(monitor.StatusMessage, Does.Contain(monitor.SharePaths));
            Assert.That(monitor.StopProcess(), Is.True);
            for (int wait = 0; monitor.IsAlive && wait < 30; wait++)
            {
                Thread.Sleep(100);
            }

            Assert.That(monitor.IsAlive, Is.False);
            monitor.StopMonitoring();
        }
    }
}
