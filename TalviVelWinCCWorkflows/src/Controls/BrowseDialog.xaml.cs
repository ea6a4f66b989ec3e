using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.UI.Shared.Windows;
using TalviVel.WinCC.Workflows.Code;
using TalviVel.UI.Shared.Windows.Helpers;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.WinCC.Workflows.Controls
{
	public partial class Browse : Window, TalviVel.UI.Shared.WizardFramework.UI.Windows.IHelp
	{
		/// <summary>
		/// Windows versions before 6 use the classic theme, where ApplyStyle leaves the default
		/// colours.
		/// </summary>
		private bool runningClassicWindowsOS = Environment.OSVersion.Version.Major < 6;
		private IAgent agent;
		private BrowseDialogModel model;
		IBrowseTree browseTree;
		Thread loadRootNodesThread = null;
		private IEnumerable<INode> rootNodes;

		public Browse(IAgent agent, BrowseDialogModel model)
		{
			InitializeComponent();
			ApplyStyle();
			if (agent == null)
			{
				throw new ArgumentNullException("agent");
			}
			this.agent = agent;
			if (model == null)
			{
				throw new ArgumentNullException("model");
			}
			this.model = model;
			// Loading starts before DataContext is set; any UI update from the load is posted
			// through the dispatcher, so it runs after the constructor finishes on the UI thread.
			LoadRootNodesAsync();
			this.DataContext = this.model;
			this.BrowseTreeViewControl.NodeSelection += new TreeViewControl.NodeEventHandler(
				delegate(object sender, NodeEventArgs e)
				{
					Ok.IsEnabled = e.Enabled;
					this.model.SelectedNode = BrowseTreeViewControl.SelectedNode;
				}
			);
			this.CancelButton.Focus();
		}

		private delegate void LoadRootNodesDelegate();

		private void LoadRootNodesAsync()
		{
			// Only one load thread is kept; a running one is aborted before a new one is started.
			if (loadRootNodesThread != null)
			{
				if (loadRootNodesThread.ThreadState == System.Threading.ThreadState.Running)
				{   //abort thread before starting a new loadRootNodesThread
					loadRootNodesThread.Abort();
				}
			}
			loadRootNodesThread = new Thread(LoadRootNodes);
			// A background thread does not keep the process alive if the dialog is closed
			// mid-load.
			loadRootNodesThread.IsBackground = true;
			loadRootNodesThread.Start();
		}

		private void LoadRootNodes()
		{
			try
			{
				//to get browse tree for alternate location
				browseTree = agent.GetAlternateSafesetLocationBrowseTree();
				rootNodes = browseTree.RootNodes;

				LoadRootNodesDelegate loadingDelegate = new LoadRootNodesDelegate(this.TreeViewControlLoadRootNodes);
				// Not CheckAccess check may leed to deadlock if Close is called while TreeViewControlLoadRootNodes cannot be called on UI thread
				if (Application.Current.Dispatcher.CheckAccess())
				{
					TreeViewControlLoadRootNodes();
				}
				else
				{
					Application.Current.Dispatcher.BeginInvoke(loadingDelegate);
				}
			}
			catch (Exception ex)
			{
				// Exceptions on this thread would end the process, so they are passed to the UI
				// thread instead.
				BackgroundThreadExceptionHelper.RelayExceptionToUIThread(ex);
			}
		}

		private void TreeViewControlLoadRootNodes()
		{
			// No root nodes means there are no mount points: the tree and its labels are hidden
			// and the management console link is offered.
			if (rootNodes.Count() > 0)
			{
				this.BrowseTreeViewControl.RootNodes = rootNodes;
				// Setting false then true forces a change notification even when the flag was
				// already true.
				this.model.ShowRootNodesLoading = false;
				this.model.ShowRootNodesLoading = true;
			}
			else
			{
				this.labelSelectFolder.Visibility = Visibility.Hidden;
				this.labelSelectFolderDescription.Visibility = Visibility.Hidden;
				this.labelSelectedFolder.Visibility = Visibility.Hidden;
				this.browseTreeViewBorder.Visibility = Visibility.Hidden;
				this.textLoading.Text = Messages.NoMountPoints;
				this.model.ShowApplianceManagementConsoleURL = true;
			}
		}

		private void OkButton_Click(object sender, RoutedEventArgs e)
		{
			var selectedNode = BrowseTreeViewControl.SelectedNode;
			// The selection is copied from the tree again on OK, so the model matches the tree
			// even without a NodeSelection event.
			model.SelectedNode = selectedNode;
			DialogResult = true;
		}

		/// <summary>
		/// Gets Help Topic ID
		/// </summary>
		public int HelpTopicID
		{
			get
			{
				return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.BrowseDialog);
			}
		}

		#region IHelpForm Members

		/// <summary>
		/// Adjusts coloring for windows vista/win7 style if needed
		/// </summary>
		public void ApplyStyle()
		{
			if (!runningClassicWindowsOS)
			{
				windowButtonBar.Background = SystemColors.ControlBrush;
				separatorNavBar.BorderBrush = SystemColors.ControlDarkBrush;
			}
		}

		#endregion

		/// <summary>
		/// Ensure image resources (sprite strip) are loaded before UI is initialized
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSourceInitialized(EventArgs e)
		{
			// Shared resources must be loaded before the base call builds the window's visuals.
			SharedResourceManager.EnsureApplicationResourcesAreLoaded();
			base.OnSourceInitialized(e);
		}

		/// <summary>
		/// Handles Key Up events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void keyUp(object sender, KeyEventArgs e)
		{
			// If F1 is pressed, we want to override the RegularSafesetOptions help page, with the help page for this popup window
			if (e.Key == Key.F1)
			{
				WebHelpManager.WebHelp.CurrentSetHelpTopicID = this.HelpTopicID;
				WebHelpManager.WebHelp.DisplayWebHelp();
			}
		}

		private void buttonManagementConsoleUrl_Click(object sender, RoutedEventArgs e)
		{
			Uri uri = model.ApplianceManagementConsoleURL;
			// Open the Management Console in the defaut web browser
			string browserName = TalviVel.UI.Shared.Utility.WebBrowser.getDefaultWebBrowser();
			Process.Start(browserName, uri.ToString());
		}
	}
}
