namespace TalviVel.WinCC.Bridge.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Autofac;
    using NUnit.Framework;
    using TalviVel.Shared.Constants;
    using TalviVel.Tests;
    using TalviVel.UI.Shared.Business;
    using TalviVel.UI.Shared.Business.Browsing;
    using TalviVel.UI.Shared.Business.Utils;
    using TalviVel.WinCC.Workflows.Code;

    /// <summary>
    /// The mount wizard and the pick-a-job wizard one step below their window: the wizard model and the view models of
    /// their pages, driven in the order the pages drive them, against the agent stand-in with its shipped seed.
    /// </summary>
    [TestFixture]
    public class MountWizardTests
    {
        private AgentStandInProcess standIn;

        [SetUp]
        public void StartAgent()
        {
            this.standIn = new AgentStandInProcess(File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "AgentStandIn.xml")));
        }

        [TearDown]
        public void StopAgent()
        {
            this.standIn.Dispose();
        }

        /// <summary>
        /// The session as InitWizardSession leaves it for the wizard type (its page sequence names WPF pages), then the
        /// first page (SelectJobFromVault): vault, computer by host name, job.
        /// </summary>
        private MountSelectJobViewModel PickFinance(WizardType wizardType)
        {
            IAgentFactory agentFactory = ContainerRegistration.InitializeContainer(null).Resolve<IAgentFactory>();
            Uri agentUri = UtilityHelper.BuildAgentUri("127.0.0.1", this.standIn.Port, "SOAP");
            var model = new WinCCWizardModel(wizardType, agentFactory, agentUri, agentFactory.GetDirectAgent(agentUri), null, null, JobTypeName.None, null, null, null);
            model.ViewModels = new Dictionary<string, ViewModelBase>();
            var page = new MountSelectJobViewModel(model);
            model.ViewModels[typeof(MountSelectJobViewModel).Name] = page;
            page.SelectedVault = page.Vaults.Single();
            page.SelectedComputer = page.Computers.Single(computer => computer.HostName == "OLDSERVER");
            page.SelectedJob = page.Jobs.Single(job => job.Name == "Finance");
            return page;
        }

        /// <summary>
        /// The DownloadJob page: starts LoadJobInformation and waits for the event its wizard goes on with, or a failure.
        /// </summary>
        private static string DownloadJob(MountSelectJobViewModel page)
        {
            string outcome = "no answer";
            var answered = new ManualResetEvent(false);
            EventHandler completed = (sender, e) => { outcome = "completed"; answered.Set(); };
            if (page.ParentModel.WizType == WizardType.SelectJobToRestore)
            {
                page.JobDownloadCompleted += completed;
            }
            else
            {
                page.GetJobInfoCompleted += completed;
            }

            page.DownloadJobFromVaultFailed += error => { outcome = error.ToString(); answered.Set(); };
            page.LoadJobInfoFailed += error => { outcome = error.ToString(); answered.Set(); };
            page.LoadJobInformation();
            answered.WaitOne(TimeSpan.FromSeconds(20));
            return outcome;
        }

        [Test]
        public void PickAJobWizardDownloadsTheJobAndGivesItsName()
        {
            MountSelectJobViewModel page = this.PickFinance(WizardType.SelectJobToRestore);
            Assert.That(DownloadJob(page), Is.EqualTo("completed"));

            var selected = (MountSelectJobViewModel)page.ParentModel.ViewModels[typeof(MountSelectJobViewModel).Name];
            Assert.That(selected.SelectedJob.JobReference.JobId.Split(':')[0], Is.EqualTo("Finance"));
            Assert.That(page.ParentModel.Agent.LoadJobInfoById(selected.SelectedJob.JobReference.JobId).Name, Is.EqualTo("Finance"));
        }

        [Test]
        public void MountWizardLoadsThePickedJobAndItsShareStarts()
        {
            MountSelectJobViewModel page = this.PickFinance(WizardType.Mount);
            Assert.That(DownloadJob(page), Is.EqualTo("completed"));

            // What DownloadJob hands the mount wizard on; the restore-mode page (whose model builds the WPF page
            // sequence) keeps it a mount; then the safeset page and Finish (WinCCWizard.RunCommand).
            WinCCWizardModel model = page.ParentModel;
            model.Job = page.Job;
            model.Vault = page.Vault;
            Assert.That(model.Job.IsVaultSupportRandomRestore, Is.True);
            model.RestoreOptions = model.Job.GetDefaultRestoreOptions();
            model.Safesets = page.Safesets;
            model.RestoreOptions.IsMount = true;
            var safesetPage = new SelectSafesetViewModel(model);
            Assert.That(safesetPage.SelectedSafesetId, Is.EqualTo("5"));
            Assert.That(ValidateSaveData.ValidateSafeset(model.RestoreOptions, safesetPage), Is.True);
            var missing = Assert.Throws<CatalogBrowsingBusinessException>(() => model.Job.GetCatalogBrowseTree(5).RootNodes.ToList());
            Assert.That(missing.Reason, Is.EqualTo(CatalogBrowsingBusinessException.ReasonType.CatalogNotFound));

            int processId = model.Job.StartShare(model.RestoreOptions);
            Assert.That(processId, Is.GreaterThan(0));
            Assert.That(model.Agent.LoadProcessCollection().Select(process => process.ProcessId), Contains.Item(processId));
        }

        /// <summary>
        /// Back or Exit on the DownloadJob page while the agent has not answered the download yet.
        /// </summary>
        [Test]
        public void AbortedJobDownloadReportsNoFailure()
        {
            MountSelectJobViewModel page = this.PickFinance(WizardType.Mount);
            var failed = new ManualResetEvent(false);
            page.DownloadJobFromVaultFailed += error => failed.Set();
            page.LoadJobInfoFailed += error => failed.Set();
            this.standIn.Pause(true);
            page.LoadJobInformation();
            Thread.Sleep(1000);
            page.AbortLoadingJobInfoAsync();
            this.standIn.Pause(false);
            Assert.That(failed.WaitOne(3000), Is.False);
        }
    }
}
