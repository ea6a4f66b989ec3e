/*
 * Drives a page-by-page wizard hosted in a WPF element: once the container has loaded, it walks
 * the visual tree for the action bar, banner, billboard, failure board and storyboard, then builds
 * the page list from the billboard's definitions whose path matches its own. Each page is created
 * with the shared session and asked in PreLoad whether to join, be left out or fail the whole
 * start-up. Action bar clicks and page requests go through Navigate, which moves a single index
 * over the page list and brings the sections in line with the new page. The session's LastStep is
 * written on each move and on close, and RestoreLastStep uses it to resume on that page. Closing
 * can veto a close through its CancelEventArgs, and Dispose removes the session-ending handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.WizardFramework.UI.Pages;
using TalviVel.UI.Shared.WizardFramework.UI.Sections;

namespace TalviVel.UI.Shared.WizardFramework
{
	public class WizardStepManager : IDisposable
	{
		public event InitializationEventHandler InitializationStarted;
		public event InitializationEventHandler InitializationComplete;
		public event InitializationMessageEventHandler InitializationFailed;
		public event InitializationProgressEventHandler InitializationProgressChanged;
		public event EventHandler Exit;
		public event EventHandler Finish;

		/// <summary>
		/// Only page definitions whose Path equals this name are loaded; the constructor sets it to
		/// MainPath and nothing here changes it afterwards.
		/// </summary>
		private string wizardPathName = string.Empty;
		/// <summary>
		/// Set once the current page accepts Finish; Closing then skips its confirmation and only
		/// records the step.
		/// </summary>
		private bool wizardFinished = false;
		private bool wizardInitialized = false;
		/// <summary>
		/// Set when initialization ends on the failure path, so Closing neither prompts nor reads
		/// wizardPages.
		/// </summary>
		private bool wizardInitFailed = false;
		/// <summary>
		/// Set on logoff or shutdown so that Closing records the step without asking the page or
		/// the user.
		/// </summary>
		private bool sessionEnding = false;
		/// <summary>
		/// Index into wizardPages, which holds only included pages, not into the billboard's page
		/// definitions. It starts at 0 unless RestoreLastStep finds the saved page.
		/// </summary>
		private int wizardPageIndex;
		private IWizardActionBar wizardActionBar = null;
		private IWizardBanner wizardBanner = null;
		private IWizardBillboard wizardBillboard = null;
		private IWizardStoryboard wizardStoryboard = null;
		private IWizardFailureboard wizardFailureboard = null;
		private FrameworkElement parentContainer = null;
		private List<IWizardPage> wizardPages = null;
		private IWizardSession wizardSession = null;
		/// <summary>
		/// Collects the messages passed to InitializationFailed. It is created anew at the start of
		/// InitializeWizard, so it is null before that call.
		/// </summary>
		private WizardStepMessageCollection initMessages = null;

		/// <summary>
		/// Initialization waits for the container's Loaded event because the panels are found by
		/// walking the visual tree, which exists by then. The container is later cast to Window for
		/// each included page, so that cast fails for any other container type.
		/// </summary>
		public WizardStepManager(FrameworkElement wizardContainer, IWizardSession wizardSession)
		{
			this.wizardPathName = "MainPath";
			this.parentContainer = wizardContainer;
			this.wizardSession = wizardSession;
			this.parentContainer.Loaded += new RoutedEventHandler(OnParentContainerLoaded);
			if (Application.Current != null)
			{
				Application.Current.SessionEnding += new SessionEndingCancelEventHandler(OnCurrentSessionEnding);
			}
		}

		#region Navigation Methods

		/// <summary>
		/// The current page can veto the move through Navigating. Hidden pages are stepped over.
		/// When no visible page lies in that direction, the index returns to the page it started
		/// on, the billboard stays on it, and that page is activated again so that it takes back
		/// whatever it released in Navigating.
		/// </summary>
		private void Navigate(Direction direction)
		{
			CancelEventArgs e = new CancelEventArgs();

			// Navigating runs on the page being left, before the index changes, so a cancel leaves
			// the index, the billboard and every section untouched.
			this.wizardPages[this.wizardPageIndex].Navigating(direction, e);

			if (!e.Cancel)
			{
				int previousIndex = this.wizardPageIndex;
				switch (direction)
				{
					case Direction.Forward:
						// Example with pages A, B (hidden), C and the index on A: the loop moves
						// to 1, skips B, stops at 2 and shows C. On the last page the loop does
						// not run and the index stays put.
						while (this.wizardPageIndex < this.wizardPages.Count - 1)
						{
							this.wizardPageIndex++;
							if (!this.wizardPages[this.wizardPageIndex].Hidden)
							{
								LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
								LogManager.Logger.Trace("----");
								LogManager.Logger.Trace(string.Format("---- {0} Step", this.wizardPages[this.wizardPageIndex].DisplayName)); 
								LogManager.Logger.Trace("----");
								LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
								LogManager.Logger.Trace(string.Format("{0} - The {1} step was loaded as a result of forward navigation.", this.GetType().Name, this.wizardPages[this.wizardPageIndex].DisplayName));
								this.wizardBillboard.Navigate(this.wizardPages[this.wizardPageIndex]);
								break;
							}
						}
						break;
					case Direction.Backward:
						while (this.wizardPageIndex > 0)
						{
							this.wizardPageIndex--;
							if (!this.wizardPages[this.wizardPageIndex].Hidden)
							{
								LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
								LogManager.Logger.Trace("----");
								LogManager.Logger.Trace(string.Format("---- {0} Step", this.wizardPages[this.wizardPageIndex].DisplayName));
								LogManager.Logger.Trace("----");
								LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
								LogManager.Logger.Trace(string.Format("{0} - The {1} step was loaded as a result of backward navigation.", this.GetType().Name, this.wizardPages[this.wizardPageIndex].DisplayName));
								this.wizardBillboard.Navigate(this.wizardPages[this.wizardPageIndex]);
								break;
							}
						}
						break;
				}

				// Example: on A with B and C both hidden, the loop ends at index 2 on a hidden
				// page, so the index goes back to 0 and A is activated again.
				if (this.wizardPages[this.wizardPageIndex].Hidden)
				{
					this.wizardPageIndex = previousIndex;
				}

				// The action bar, storyboard and banner follow wizardPageIndex, which now matches
				// the page shown on the billboard.
				NotifySections(direction);
			}
		}

		/// <summary>
		/// Sets the action bar's button state, the storyboard's step and the banner text from the
		/// page at wizardPageIndex, then activates that page and records its full type name in the
		/// session. The storyboard gets the list index, which matches the list handed to SetSteps.
		/// The recorded name is what RestoreLastStep later looks for.
		/// </summary>
		private void NotifySections(Direction direction)
		{
			if (this.wizardActionBar != null)
			{
				this.wizardActionBar.SetNavigationState(this.wizardPages[this.wizardPageIndex].GetNavigationState());
			}

			if (this.wizardStoryboard != null)
			{
				this.wizardStoryboard.SetCurrentStep(this.wizardPageIndex);
			}

			if (this.wizardBanner != null)
			{
				this.wizardBanner.SetDescription(this.wizardPages[this.wizardPageIndex].DisplayDescription);
			}

			this.wizardPages[this.wizardPageIndex].Activating(direction);
			this.wizardSession.LastStep = this.wizardPages[this.wizardPageIndex].GetType().ToString();
		}

		/// <summary>
		/// Matches LastStep against each page's full type name; the first page of that type wins.
		/// An empty LastStep or no match leaves the index where it is, normally 0. A successful
		/// match is logged at warning level, the same as a miss.
		/// </summary>
		private void RestoreLastStep()
		{
			int pageIndex = -1;

			if (!string.IsNullOrEmpty(this.wizardSession.LastStep))
			{
				foreach (IWizardPage page in this.wizardPages)
				{
					if (page.GetType().ToString().Equals(this.wizardSession.LastStep))
					{
						pageIndex = this.wizardPages.IndexOf(page);
						break;
					}
				}
				if (pageIndex >= 0)
				{
					LogManager.Logger.Warning(string.Format("Resolved last step [{0}] to Page Index {1}.", this.wizardSession.LastStep, pageIndex));
					this.wizardPageIndex = pageIndex;
				}
				else
				{
					LogManager.Logger.Warning(string.Format("Unable to resolve step [{0}].  Defaulting to initial step.", this.wizardSession.LastStep));
				}
			}
		}

		#endregion

		#region Initialization Methods

		/// <summary>
		/// Depth-first walk of the visual tree. A child that is a recognized panel is taken and not
		/// searched further; only other children are descended into. The checks run in a fixed
		/// order, so an element that is both a banner and a billboard counts only as the banner. If
		/// two elements of one kind exist, the later one replaces the field, though an earlier
		/// action bar keeps its Click subscription.
		/// </summary>
		private void LoadWizardPanels(DependencyObject parent)
		{
			int childrenCount = VisualTreeHelper.GetChildrenCount(parent);

			for (int i = 0; i < childrenCount; i++)
			{
				DependencyObject childObject = VisualTreeHelper.GetChild(parent, i);

				// Check for recognized wizard panels...
				if (childObject is IWizardActionBar)
				{
					this.wizardActionBar = (IWizardActionBar)childObject;
					this.wizardActionBar.Click += new WizardActionBarClickHandler(OnActionBarClick);
				}
				else if (childObject is IWizardBanner)
				{
					this.wizardBanner = (IWizardBanner)childObject;
					// The banner title comes from the session's product name as soon as the banner
					// is found.
					this.wizardBanner.SetTitle(this.wizardSession.ProductName);
				}
				else if (childObject is IWizardBillboard)
				{
					this.wizardBillboard = (IWizardBillboard)childObject;
				}
				else if (childObject is IWizardFailureboard)
				{
					this.wizardFailureboard = (IWizardFailureboard)childObject;
				}
				else if (childObject is IWizardStoryboard)
				{
					this.wizardStoryboard = (IWizardStoryboard)childObject;
				}
				else
				{
					LoadWizardPanels(childObject);
				}
			}
		}

		/// <summary>
		/// Returns false when no billboard or no definitions exist, or when any matching page fails
		/// PreLoad or cannot be created. It keeps going after a page failure so that every
		/// failure's messages reach initMessages. wizardPages is only created when definitions
		/// exist, so it stays null on the two early failures. If no definition yields an included
		/// page, the result is true with an empty list, and InitializeWizard's first indexing
		/// throws into its catch.
		/// </summary>
		private bool LoadWizardPages()
		{
			bool result = true;
			// Guards the generic creation-failure message so that it is added once, however many
			// pages fail to be created.
			bool initMessageExists = true;

			if (this.wizardBillboard != null)
			{
				if (this.wizardBillboard.PageDefinitions.Count > 0)
				{
					LogManager.Logger.Trace(string.Format("{0} - There were {1} page definition(s) located. Attempting to initalize the collection of pages.", this.GetType().Name, this.wizardBillboard.PageDefinitions.Count));

					this.wizardPages = new List<IWizardPage>();

					foreach (WizardPageDefinition pageDefinition in this.wizardBillboard.PageDefinitions)
					{
						if (this.InitializationProgressChanged != null)
						{
							// Reports the same fixed value and text for every definition,
							// including those skipped for their path.
							this.InitializationProgressChanged(5, "Loading step x of y");
						}

						if (pageDefinition.Path == this.wizardPathName)
						{
							try
							{
								// The definition's Type string is resolved by Type.GetType and the
								// page is built through a constructor that takes the session. An
								// unresolvable name gives null, which makes CreateInstance throw;
								// that, a missing constructor or a failed cast all land in the
								// catch below.
								IWizardPage wizardPage = (IWizardPage)Activator.CreateInstance(System.Type.GetType(pageDefinition.Type), this.wizardSession);

								LogManager.Logger.Trace(string.Format("{0} - Triggering the pre-load phase for the {1} wizard page.", this.GetType().Name, wizardPage.GetType().Name));

								WizardStepMessageCollection messages = null;
								WizardPageState state = wizardPage.PreLoad(out messages);

								switch (state)
								{
									// Excluded pages are dropped without their events being
									// hooked; their messages are logged but kept out of
									// initMessages.
									case WizardPageState.Exclude:
										LogWizardStepMessages(string.Format("{0} - The {1} page was excluded from the path.", this.GetType().Name, wizardPage.GetType().Name), messages, true);
										break;
									case WizardPageState.Include:
										// Only included pages get their events hooked, so only
										// they can request navigation or change button state here.
										wizardPage.CanNavigateChanged += new WizardPageNavigateChangedHandler(OnCanNavigateChanged);
										wizardPage.Navigate += new WizardPageNavigateRequestHandler(OnNavigate);

										//set properties
										wizardPage.ParentContainer = (Window)parentContainer;

										//add to collection
										wizardPages.Add(wizardPage);

										LogWizardStepMessages(string.Format("{0} - The {1} page has been included in the {2} path.", this.GetType().Name, wizardPage.GetType().Name, this.wizardPathName), messages, false);
										break;
									// Unavailable fails the whole start-up, but the loop
									// continues; its messages go into initMessages for the failure
									// handler.
									case WizardPageState.Unavailable:
										LogWizardStepMessages(string.Format("{0} - The {1} page has failed the pre-load phase.", this.GetType().Name, wizardPage.GetType().Name), messages, false);
										result = false;
										break;
								}
							}
							catch (Exception ex)
							{
								LogManager.Logger.Error(string.Format("{0} - The wizard step manager has failed to instantiate the '{1}' wizard page. The wizard cannot continue. {2}", this.GetType().Name, pageDefinition.Type, ex.Message));

								if (initMessageExists)
								{
									this.initMessages.Add(new WizardStepMessage(@"The wizard has failed to initialize one or more of its steps and cannot continue. Please contact support.", WizardStepMessageType.Error));
									initMessageExists = false;
								}

								result = false;
							}
						}
						else
						{
							LogManager.Logger.Trace(string.Format("{0} - The '{1}' page definition is being skipped since it's path name ({2}) does not match the current path name ({3}).", this.GetType().Name, pageDefinition.Type, pageDefinition.Path, this.wizardPathName));
						}
					}
				}
				else
				{
					LogManager.Logger.Error(string.Format("{0} - The wizard step manager was unable to locate any wizard page definitions, resulting in an empty wizard path. The wizard cannot continue.", this.GetType().Name));
					initMessages.Add(new WizardStepMessage(@"The wizard path has not been properly configured. Please contact support.", WizardStepMessageType.Error));
					result = false;
				}
			}
			else
			{
				LogManager.Logger.Error(string.Format("{0} - The wizard step manager was unable to locate an IWizardBillboard control. Wizard pages cannot be displayed without this control. The wizard cannot continue.", this.GetType().Name));
				initMessages.Add(new WizardStepMessage(@"The wizard has not been properly configured. Please contact support.", WizardStepMessageType.Error));
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Logs the header once per message at that message's level, followed by the indented text;
		/// with no messages the header alone goes to Trace. When ignore is false, each message is
		/// also appended to initMessages, which therefore must already exist.
		/// </summary>
		private void LogWizardStepMessages(string header, WizardStepMessageCollection messages, bool ignore)
		{
			if (messages != null && messages.Count > 0)
			{
				foreach (WizardStepMessage message in messages)
				{
					switch (message.MessageType)
					{
						case WizardStepMessageType.Error:
							LogManager.Logger.Error(header);
							LogManager.Logger.Error(String.Format("        {0}", message.Text));
							break;
						case WizardStepMessageType.Information:
							LogManager.Logger.Info(header);
							LogManager.Logger.Info(String.Format("        {0}", message.Text));
							break;
						case WizardStepMessageType.Warning:
							LogManager.Logger.Warning(header);
							LogManager.Logger.Warning(String.Format("        {0}", message.Text));
							break;
					}

					if (!ignore)
					{
						this.initMessages.Add(message);
					}
				}
			}
			else
			{
				LogManager.Logger.Trace(header);
			}
		}

		#endregion

		#region Event Handlers

		private void OnParentContainerLoaded(object sender, RoutedEventArgs e)
		{
			InitializeWizard();
		}

		/// <summary>
		/// Executes all the necessary steps to prepare the wizard for display
		/// </summary>
		public void InitializeWizard()
		{
			// The flag is set at the end whatever the outcome, so a second call, from Loaded or
			// from code, does nothing and a failed start is not retried.
			if (!this.wizardInitialized)
			{
				LogManager.Logger.Trace(string.Format("{0} - The parent container has finished loading. The wizard step manager initialization has begun.", this.GetType().Name));

				//instantiate wizard messages
				this.initMessages = new WizardStepMessageCollection();

				//attempt to find wizard panels and then wizard pages
				if (this.InitializationStarted != null)
				{
					this.InitializationStarted();
				}

				try
				{
					if (this.InitializationProgressChanged != null)
					{
						this.InitializationProgressChanged(5, "Locating wizard panels");
					}

					// Panels are found first because LoadWizardPages needs the billboard and
					// NotifySections uses the other sections.
					LoadWizardPanels(this.parentContainer);

					bool wizardPagesLoaded = this.LoadWizardPages();

					if (wizardPagesLoaded)
					{
						//attempt to feed the storybar with steps
						if (this.wizardStoryboard != null)
						{
							// The storyboard gets the same list whose indexes NotifySections later
							// passes to SetCurrentStep.
							this.wizardStoryboard.SetSteps(this.wizardPages);
						}

						// Runs before the first billboard navigation so that a saved step becomes
						// the initial page.
						RestoreLastStep();

						LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
						LogManager.Logger.Trace("----");
						LogManager.Logger.Trace(string.Format("---- {0} Step", this.wizardPages[this.wizardPageIndex].DisplayName)); 
						LogManager.Logger.Trace("----");
						LogManager.Logger.Trace("----------------------------------------------------------------------------------------------------");
						LogManager.Logger.Trace(string.Format("{0} - The {1} step was loaded as the initial step during the OnParentContainerLoaded event handler.", this.GetType().Name, this.wizardPages[this.wizardPageIndex].DisplayName));

						// The page is shown on the billboard before NotifySections activates it;
						// Forward is passed even when the page was restored.
						this.wizardBillboard.Navigate(this.wizardPages[this.wizardPageIndex]);

						//attempt to bring attention to the first wizard step
						NotifySections(Direction.Forward);

						//call completion handler
						if (this.InitializationComplete != null)
						{
							this.InitializationComplete();
						}
					}
					else
					{
						//call failure handler
						if (this.InitializationFailed != null)
						{
							this.InitializationFailed(this.initMessages);
						}

						//set the banner's status to reflect the problem
						if (this.wizardBanner != null)
						{
							this.wizardBanner.SetDescription("Setup Wizard Initialization Failure");
						}

						// Marks the failure so that Closing skips its exit checks.
						this.wizardInitFailed = true;
					}
				}
				catch (Exception ex)
				{
					// Exceptions from panel or page loading, including the first indexing into an
					// empty page list, follow the same failure path with one generic message
					// added.
					LogManager.Logger.Error(ex, string.Format("{0} - Wizard step manager initialization has failed. {1}", this.GetType().Name, ex.Message));

					//append message
					this.initMessages.Add(new WizardStepMessage(@"The wizard has failed to initialize one or more of its steps and cannot continue. Please contact support.", WizardStepMessageType.Error));
					
					//call failure handler
					if (this.InitializationFailed != null)
					{
						this.InitializationFailed(this.initMessages);
					}

					//set the banner's status to reflect the problem
					if (this.wizardBanner != null)
					{
						this.wizardBanner.SetDescription("Setup Wizard Initialization Failure");
					}

					this.wizardInitFailed = true;
				}

				this.wizardInitialized = true;
			}
		}

		private void OnNavigate(object sender, Direction direction)
		{
			Navigate(direction);
		}

		/// <summary>
		/// Passes one button's enabled and visible state to the action bar, read from the page that
		/// raised the event whether or not it is the current page. Commands other than the five
		/// listed are ignored.
		/// </summary>
		private void OnCanNavigateChanged(object sender, ActionCommand command)
		{
			if (this.wizardActionBar != null)
			{
				IWizardPage page = (IWizardPage)sender;
				switch (command)
				{
					case ActionCommand.Back:
						this.wizardActionBar.SetEnabledState(new WizardFramework.Components.NavigationInfo(command, page.CanReturn, page.ShowReturn));
						break;
					case ActionCommand.Exit:
						this.wizardActionBar.SetEnabledState(new WizardFramework.Components.NavigationInfo(command, page.CanExit, page.ShowExit));
						break;
					case ActionCommand.Finish:
						this.wizardActionBar.SetEnabledState(new WizardFramework.Components.NavigationInfo(command, page.CanFinish, page.ShowFinish));
						break;
					case ActionCommand.Next:
						this.wizardActionBar.SetEnabledState(new WizardFramework.Components.NavigationInfo(command, page.CanProceed, page.ShowProceed));
						break;
					case ActionCommand.Print:
						this.wizardActionBar.SetEnabledState(new WizardFramework.Components.NavigationInfo(command, page.CanPrint, page.ShowPrint));
						break;
				}
			}
		}

		private void OnActionBarClick(object sender, ActionCommand action, params object[] args)
		{
			CancelEventArgs e;

			switch (action)
			{
				case ActionCommand.Back:
					// Back and Next go through Navigate, so the current page can still cancel the
					// move.
					Navigate(Direction.Backward);
					break;
				case ActionCommand.Exit:
					// Exit is raised only when the current page's Exiting does not cancel.
					// wizardFinished stays false, so a Closing that follows asks the page and the
					// user again.
					e = new CancelEventArgs();
					this.wizardPages[this.wizardPageIndex].Exiting(e);
					if (!e.Cancel && this.Exit != null)
					{
						this.Exit(this, null);
					}
					break;
				case ActionCommand.Finish:
					e = new CancelEventArgs();
					this.wizardPages[this.wizardPageIndex].Finishing(e);
					if (!e.Cancel)
					{
						// Set before Finish is raised, so a close started from a Finish handler
						// records the step without prompting.
						this.wizardFinished = true;

						if (this.Finish != null)
						{
							this.Finish(this, null);
						}
					}
					break;
				case ActionCommand.Logs:
					this.ShowLogs();
					break;
				case ActionCommand.Next:
					Navigate(Direction.Forward);
					break;
			}
		}

		/// <summary>
		/// Does not cancel the session end; it logs when the wizard is unfinished and sets
		/// sessionEnding for Closing.
		/// </summary>
		private void OnCurrentSessionEnding(object sender, SessionEndingCancelEventArgs e)
		{
			switch (e.ReasonSessionEnding)
			{
				case ReasonSessionEnding.Logoff:
					if (!this.wizardFinished)
					{
						LogManager.Logger.Warning(string.Format("The user is logging off before the wizard has finished. The last step was '{0}'.", this.wizardSession.LastStep));
					}
					this.sessionEnding = true;
					break;
				case ReasonSessionEnding.Shutdown:
					if (!this.wizardFinished)
					{
						LogManager.Logger.Warning(string.Format("The system is shutting down before the wizard has finished. The last step was '{0}'.", this.wizardSession.LastStep));
					}
					this.sessionEnding = true;
					break;
			}
		}
		#endregion

		/// <summary>
		/// Does nothing when no page list was built or initialization failed. A prompt appears only
		/// if the wizard is unfinished, the session is not ending and Environment.ExitCode is still
		/// 0. The current page's Exiting is asked first and its cancel stands, with a message box
		/// telling the user. Answering No sets Cancel; answering Yes, or skipping the prompt,
		/// records the current page's type name in LastStep.
		/// </summary>
		public void Closing(CancelEventArgs e)
		{
			if (this.wizardPages != null && !this.wizardInitFailed)
			{
				if (!this.wizardFinished && !this.sessionEnding && Environment.ExitCode == 0)
				{
					this.wizardPages[this.wizardPageIndex].Exiting(e);

					if (e.Cancel)
					{
						MessageBox.Show("The configuration wizard can't be exited at this time.", this.wizardSession.ProductName);
					}
					else if (MessageBox.Show("The configuration wizard has not completed. Are you sure you want to exit?", this.wizardSession.ProductName, MessageBoxButton.YesNo) == MessageBoxResult.No)
					{
						e.Cancel = true;
					}
					else
					{
						this.wizardSession.LastStep = this.wizardPages[this.wizardPageIndex].GetType().ToString();
					}
				}
				else
				{
					this.wizardSession.LastStep = this.wizardPages[this.wizardPageIndex].GetType().ToString();
				}
			}
		}

		/// <summary>
		/// Opens a folder under the common application data directory through the shell; a failure
		/// to start it is shown in a message box titled with the product name rather than thrown.
		/// </summary>
		public void ShowLogs()
		{
			try
			{
				Process process = Process.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Talvivel"));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, this.wizardSession.ProductName);
			}
		}

		/// <summary>
		/// Valid only after pages have loaded; before that wizardPages is null and this throws.
		/// </summary>
		public IWizardPage GetCurrentPage()
		{
			return this.wizardPages[this.wizardPageIndex];
		}

		/// <summary>
		/// Unsubscribing with a new delegate works because delegates compare equal by target and
		/// method. The Loaded subscription on the container is left in place.
		/// </summary>
		public void Dispose()
		{
			if (Application.Current != null)
			{
				Application.Current.SessionEnding -= new SessionEndingCancelEventHandler(OnCurrentSessionEnding);
			}
		}
	}
}
