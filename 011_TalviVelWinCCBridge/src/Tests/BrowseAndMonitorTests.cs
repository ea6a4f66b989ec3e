namespace TalviVel.WinCC.Bridge.Tests
{
    using System.IO;
    using System.Linq;
    using Autofac;
    using NUnit.Framework;
    using TalviVel.Tests;
    using TalviVel.UI.Shared.Business;
    using TalviVel.UI.Shared.Business.Agents;
    using TalviVel.UI.Shared.Business.Browsing;
    using TalviVel.UI.Shared.Business.Utils;
    using TalviVel.WinCC.Workflows.Code;

    /// <summary>
    /// ComBridge.BrowseAlternateSafesetLocation one step below its window, against the agent stand-in with the shipped seed.
    /// </summary>
    [TestFixture]
    public class BrowseAndMonitorTests
    {
        [Test]
        public void BrowseDialogPicksAFolderOfADriveOfTheAgent()
        {
            using (var standIn = new AgentStandInProcess(File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "AgentStandIn.xml"))))
            {
                IAgentFactory factory = ContainerRegistration.InitializeContainer(null).Resolve<IAgentFactory>();
                IAgent agent = factory.GetDirectAgent(UtilityHelper.BuildAgentUri("127.0.0.1", standIn.Port, "SOAP"));
                var model = new BrowseDialogModel(agent);

                // As the Browse window loads its tree, and its tree view expands a drive and selects a folder.
                var drive = (IContainerNode)agent.GetAlternateSafesetLocationBrowseTree().RootNodes.Single();
                drive.Open();
                model.SelectedNode = drive.Children.Single();

                Assert.That(model.SelectedNode.DisplayPath, Is.EqualTo(@"C:\Safesets\"));
            }
        }
    }
}
