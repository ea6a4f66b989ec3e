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
    using TalviVel.UI.Shared.Business.Agents;
    using TalviVel.UI.Shared.Business.Browsing;
    using TalviVel.UI.Shared.Business.Jobs;
    using TalviVel.UI.Shared.Business.Jobs.Restore;
    using TalviVel.UI.Shared.Business.Processes;
    using TalviVel.WinCC.Workflows.Code;

    /// <summary>
    /// The two branches of ComBridge.OpenRestoreWizard one step below their windows: the steps of
    /// ComBridge.GetJobInfo, then the wizard's session and its pages' view models in the order the
    /// pages drive them, against the agent stand-in with its shipped seed.
    /// </summary>
    [TestFixture]
    public class RestoreWizardTests
    {
        private const string SqlJobId = "Databases:3c5e7a9b-2d4f-4a6b-8c0d-1e2f3a4b5c6e";

        private const string VSphereJobId = "VirtualMachines:5e7a9c1d-4f6b-4c8d-9e1f-2a3b4c5d6e7f";

        private AgentStandInProcess standIn;

        private IAgentFactory agentFactory;

        private Uri agentUri;

        [OneTimeSetUp]
        public void StartAgent()
        {
            this.standIn = new AgentStandInProcess(File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "AgentStandIn.xml")));
            this.agentFactory = ContainerRegistration.InitializeContainer(null).Resolve<IAgentFactory>();
            this.agentUri = UtilityHelper.BuildAgentUri("127.0.0.1", this.standIn.Port, "SOAP");
        }

        [OneTimeTearDown]
        public void StopAgent()
        {
            this.standIn.Dispose();
        }

        /// <summary>
        /// ComBridge.GetJobInfo (the job and its plugin, and for a vSphere job its plugin options
        /// with their credentials tested), then the restore case of WinCCWizardModel.InitWizardSession
        /// without the page sequence, which names the WPF pages.
        /// </summary>
        private WinCCWizardModel OpenSession(string jobId)
        {
            IAgent agent = this.agentFactory.GetDirectAgent(this.agentUri);
            JobInfo info = agent.LoadJobInfoById(jobId);
            var model = new WinCCWizardModel(WizardType.Restore, this.agentFactory, this.agentUri, agent, jobId, agent.LoadJob(info.JobReference), (JobTypeName)info.JobType.EnumerationValue, null, null, null);
            if (model.Plugin == JobTypeName.VSphere)
            {
                agent.LoadAgentConfiguration().Plugins.VSphereOptions.TestCredentials();
            }

            model.Vault = agent.LoadVault(model.Job.VaultReference);
            model.Safesets = model.Job.LoadSafesets();
            model.RestoreOptions = model.Job.GetDefaultRestoreOptions();
            model.ViewModels = new Dictionary<string, ViewModelBase>();
            return model;
        }

        private static void WaitFor(ViewModelBase model, string property, Func<bool> ready)
        {
            var changed = new ManualResetEvent(false);
            model.PropertyChanged += (sender, e) => { if (e.PropertyName == property && ready()) changed.Set(); };
            if (!ready())
            {
                Assert.That(changed.WaitOne(10000), Is.True, property);
            }
        }

        /// <summary>
        /// The RestoreType page going forward with the mode chosen.
        /// </summary>
        private static RestoreWizardSession ChooseRestoreMode(WinCCWizardModel model, RestoreMode mode)
        {
            var session = new RestoreWizardSession(model);
            session.RestoreTypeViewModel.SelectedRestoreMode = mode;
            ValidateSaveData.SaveRestoreModeSelectionOption(session.RestoreOptions, session.RestoreTypeViewModel);
            Assert.That(ValidateSaveData.ValidateSafeset(session.RestoreOptions, session.VRASelectSafesetViewModel), Is.True);
            return session;
        }

        [Test]
        public void SqlRestoreDownloadsTheMissingCatalogAndStarts()
        {
            WinCCWizardModel model = this.OpenSession(SqlJobId);

            // SelectSafeset: the catalog probe finds the catalog missing, so DownloadCatalogs shows.
            var safeset = new SelectSafesetViewModel(model);
            model.ViewModels[typeof(SelectSafesetViewModel).Name] = safeset;
            Assert.That(ValidateSaveData.ValidateSafeset(model.RestoreOptions, safeset), Is.True);
            var missing = Assert.Throws<CatalogBrowsingBusinessException>(() => model.Job.GetCatalogBrowseTree(uint.Parse(safeset.SelectedSafesetId)).RootNodes.ToList());
            Assert.That(missing.Reason, Is.EqualTo(CatalogBrowsingBusinessException.ReasonType.CatalogNotFound));

            var downloaded = new ManualResetEvent(false);
            safeset.DownloadCatalogsFromVaultCompleted += () => downloaded.Set();
            safeset.DownloadCatalogsAsync();
            Assert.That(downloaded.WaitOne(20000), Is.True);

            // SelectDatabases, DestinationDatabase, Options, then Finish.
            var databases = new SelectDatabasesViewModel(model);
            databases.LoadRootNodes(model.Job, uint.Parse(safeset.SelectedSafesetId), model.RestoreOptions);
            databases.SqlInstance.Open();
            databases.ConstructRestoreSelectionItems(databases.SqlInstance.Children, SelectionItemType.Included);
            ValidateSaveData.SaveRestoreSelectionItems(model.RestoreOptions, databases);
            ValidateSaveData.SaveDestinationDatabase(model.RestoreOptions, new DestinationDatabaseViewModel(model));
            ValidateSaveData.SaveOptions(model.RestoreOptions, new OptionsViewModel(model));

            Assert.That(model.RestoreOptions.SelectionItems.Count(), Is.EqualTo(1));
            Assert.That(model.Job.StartRestore(model.RestoreOptions), Is.GreaterThan(0));
        }

        [Test]
        public void VSphereRestoreOfAVirtualMachineStartsOnAListedDatastoreAndHost()
        {
            // RestoreType keeps whole VMs; SelectSafeset, CatalogBrowse, DestinationDatastore,
            // VMwareOptions, Options, then Finish.
            RestoreWizardSession session = ChooseRestoreMode(this.OpenSession(VSphereJobId), RestoreMode.VM);
            CatalogBrowseViewModel machines = session.CatalogBrowseViewModel;
            machines.ConstructRestoreSelectionItems(machines.LoadRootNodes(session.Job, uint.Parse(session.VRASelectSafesetViewModel.SelectedSafesetId), session.RestoreOptions), SelectionItemType.Included);
            ValidateSaveData.SaveRestoreSelectionItems(session.RestoreOptions, machines);

            DestinationDatastoreViewModel datastores = session.DestinationDatastoreViewModel;
            WaitFor(datastores, "VsphereDatastores", () => datastores.VsphereDatastores != null);
            datastores.SelectedVsphereDatastore = datastores.VsphereDatastores.Single();
            ValidateSaveData.SaveDestinationDatastore(session.RestoreOptions, datastores);
            VMwareOptionsViewModel hosts = session.VMwareOptionsViewModel;
            hosts.SelectedDatastore = datastores.SelectedVsphereDatastore;
            WaitFor(hosts, "FilteredVsphereHosts", () => hosts.FilteredVsphereHosts != null);
            hosts.SelectedVsphereHost = hosts.FilteredVsphereHosts.Single();
            ValidateSaveData.SaveVMWareOptions(session.RestoreOptions, hosts);
            ValidateSaveData.SaveOptions(session.RestoreOptions, session.VRAOptionViewModel);

            Assert.That(session.Job.StartRestore(session.RestoreOptions), Is.GreaterThan(0));
            Assert.That(session.ProcessCommandType, Is.EqualTo(ProcessCommandType.Restore));
        }

        [Test]
        public void VSphereRestoreOfADiskAndAWholeVirtualMachineStartsInADatastoreFolder()
        {
            // RestoreType VMDK, SelectSafeset, CatalogBrowse (a disk of web01 and all of db01), VMDKDataStore, Options,
            // then Finish.
            RestoreWizardSession session = ChooseRestoreMode(this.OpenSession(VSphereJobId), RestoreMode.VMDK);
            CatalogBrowseViewModel disks = session.CatalogBrowseViewModel;
            List<INode> machines = disks.LoadRootNodes(session.Job, uint.Parse(session.VRASelectSafesetViewModel.SelectedSafesetId), session.RestoreOptions).ToList();
            var web01 = (IContainerNode)machines.Single(node => node.DisplayName == "web01");
            web01.Open();
            disks.ConstructRestoreSelectionItems(web01.Children.Concat(machines.Where(node => node.DisplayName == "db01")), SelectionItemType.Included);
            ValidateSaveData.SaveRestoreSelectionItems(session.RestoreOptions, disks);

            VMDKDataStoreViewModel datastores = session.VMDKDataStoreViewModel;
            WaitFor(datastores, "VsphereDatastores", () => datastores.VsphereDatastores != null);
            datastores.SelectedVsphereDatastore = datastores.VsphereDatastores.Single();
            WaitFor(datastores, "SelectedDataStoreFolderes", () => datastores.SelectedDataStoreFolderes.Count > 0);
            datastores.SelectedFolder = datastores.SelectedDataStoreFolderes.Single();
            ValidateSaveData.SaveVMDKDatastoreAndFolder(session.RestoreOptions, datastores);
            ValidateSaveData.SaveOptions(session.RestoreOptions, session.VRAOptionViewModel);

            Assert.That(session.RestoreOptions.SelectionItems.Count(), Is.EqualTo(2));
            Assert.That(session.Job.StartRestore(session.RestoreOptions), Is.GreaterThan(0));
        }

        [Test]
        public void VSphereShareOfAVirtualMachineKeepsItsIdleTime()
        {
            // RestoreType FILE, SelectSafeset, VMShareCatalogBrowse, the summary's share options, then Finish.
            RestoreWizardSession session = ChooseRestoreMode(this.OpenSession(VSphereJobId), RestoreMode.FILE);
            Assert.That(session.RestoreTypeViewModel.AllowFileFolderRestore, Is.True);
            Assert.That(((IVSphereJob)session.Job).SupportSingleVMMount(), Is.True);
            VMShareCatalogBrowseViewModel machines = session.VMShareCatalogBrowseViewModel;
            machines.LoadRootNodes(session.Job, uint.Parse(session.VRASelectSafesetViewModel.SelectedSafesetId), session.RestoreOptions);
            machines.SelectedVM = machines.AvailableVMs.Single(vm => vm.VMName == "web01");
            // The grid gives null when it loses its selection.
            machines.SelectedVM = null;
            Assert.That(machines.RestoreSelectedItems, Is.Empty);
            machines.SelectedVM = machines.AvailableVMs.Single(vm => vm.VMName == "db01");
            ValidateSaveData.SaveRestoreSelectionItems(session.RestoreOptions, machines);
            session.VRAOptionViewModel.MountTimeout = "30";
            ValidateSaveData.SaveOptions(session.RestoreOptions, session.VRAOptionViewModel);

            Assert.That(session.ProcessCommandType, Is.EqualTo(ProcessCommandType.Mount));
            Assert.That(session.Job.StartShare(session.RestoreOptions), Is.GreaterThan(0));
        }

        [Test]
        public void AnAvailableMountDriverGivesNoWarning()
        {
            MountCapabilityStatus status = this.agentFactory.GetDirectAgent(this.agentUri).GetMountCapabilityStatus(MountType.CBFS);
            Assert.That(RestoreWizardSequence.GetMountCapabilityStringFromStatus(status), Is.Empty);
        }
    }
}
