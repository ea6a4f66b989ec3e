using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.WizardFramework.Controls {

    /// <summary>
    /// Class for creating wizard panels.
    /// </summary>
    public class WizardStepPanel : UserControl {
        /// <summary>
        /// Shown in the header label and in both tooltips; the tooltips are only built in
        /// OnInitialized, so the title must be set before initialization to appear there.
        /// </summary>
        private string stepTitle;
        private Uri helpURI;
        private string relativeHelpPath;     
        /// <summary>
        /// Picks how help is hosted: HtmlToXaml converts a local HTML file into a flow document,
        /// and any other value shows the URI in a frame. Like the help URI, it is only read when
        /// the panel is built.
        /// </summary>
        private HelpConversion helpConversion;        
        private Button btnHelp, btnBack;
        private Label lblTitle;
        private System.Windows.Controls.Frame frameHelp;
        private ScrollViewer svContent;
        private DockPanel dpMessages;
        private FlowDocumentScrollViewer svHelpContent;
        /// <summary>
        /// Set so the frame is refreshed only on the first help click of this panel's lifetime.
        /// </summary>
        private bool firstRefresh = true;

        /// <summary>
        /// StepPanelHelpVisible Event
        /// </summary>
        public event StepPanelHelpVisibleHandler HelpVisible;
        
        /// <summary>
        /// Hide Help Button
        /// </summary>
        internal void HideHelpButton() {
            // Null while OnInitialized has not yet run, so both checks let this be called at any
            // time.
            if (this.btnHelp != null) {
                this.btnHelp.Visibility = System.Windows.Visibility.Hidden;
            }

            if (this.frameHelp != null) {
                // Clear the help content from the frame.
                this.frameHelp.Source = null;
            }
        }

        /// <summary>
        /// Show Help Button
        /// </summary>
        internal void ShowHelpButton() {
            if (this.btnHelp != null) {
                this.btnHelp.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// On Back Button Click, displays the wizard panel content and hides the wizard panel help content.
        /// </summary>
        /// <param name="sender">Wizard Panel Back Button</param>
        /// <param name="e"></param>
        private void OnBackClick(object sender, System.Windows.RoutedEventArgs e) {
            // Reverses every visibility change made by OnHelpClick. Messages return as Visible,
            // even though the help view collapsed them.
            svContent.Visibility = System.Windows.Visibility.Visible;
            btnHelp.Visibility = System.Windows.Visibility.Visible;
            dpMessages.Visibility = System.Windows.Visibility.Visible;
            // Must follow the same branch as OnHelpClick and OnInitialized. The other help
            // container was never created, so touching it here would fail on null.
            switch (helpConversion) {
                case HelpConversion.HtmlToXaml:
                    svHelpContent.Visibility = System.Windows.Visibility.Hidden;
                    break;
                default:
                    frameHelp.Visibility = System.Windows.Visibility.Hidden;
                    break;
            }
            btnBack.Visibility = System.Windows.Visibility.Hidden;
            lblTitle.Content = stepTitle;
            // Subscribers get false when the normal content returns and true when help is shown.
            if (HelpVisible != null) {
                HelpVisible(this, false);
            }
        }

        /// <summary>
        /// On Help Button Click, hides the wizard panel content and display the wizard panel help content.
        /// </summary>
        /// <param name="sender">Wizard Panel Help Button</param>
        /// <param name="e"></param>
        private void OnHelpClick(object sender, System.Windows.RoutedEventArgs e) {
            // The content is Hidden rather than Collapsed, so its grid row keeps its layout while
            // help covers row 2.
            this.svContent.Visibility = System.Windows.Visibility.Hidden;
            this.btnHelp.Visibility = System.Windows.Visibility.Hidden;
            // Messages are Collapsed so the Auto-height message row shrinks to zero while help is
            // open.
            this.dpMessages.Visibility = System.Windows.Visibility.Collapsed;
            switch(this.helpConversion) {
                case HelpConversion.HtmlToXaml:
                    this.svHelpContent.Visibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    // The frame is refreshed once, the first time help is actually shown, because
                    // its source was assigned while it was still hidden.
                    if (this.firstRefresh) {
                        this.frameHelp.Refresh();
                        this.firstRefresh = false;
                    }
                    this.frameHelp.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
            this.btnBack.Visibility = System.Windows.Visibility.Visible;
            // Example: a step titled "Database" reads "Database - Help" while help is open.
            this.lblTitle.Content = this.stepTitle + " - Help";
            if (this.HelpVisible != null) {
                this.HelpVisible(this, true);
            }
        }

        /// <summary>
        /// Sets the step panel's help URI
        /// </summary>
        /// <param name="relativePath"></param>
        private void SetHelpURI(string relativePath) {
            // Every failure is logged and swallowed, so a bad path leaves the previous help URI
            // unchanged.
            try {
                //  This is done to "force" the sender to fully qualify the relativePath.
                //  The event sender is responsible for knowing context.
                relativeHelpPath = relativePath;

                //  Set the helpURI property.  
                //  The relativeHelpPath is resolved against the directory of the entry assembly.
                string basepath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().CodeBase);
                // Example: "help\[CultureCode]\step.htm" under an English culture becomes
                // "help\en\step.htm".
                string resolvedPath = relativeHelpPath.Replace("[CultureCode]", System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName);
                basepath = System.IO.Path.Combine(basepath, resolvedPath);
                if (File.Exists(basepath.Replace(@"file:\", ""))) {
                    // Only an existing file replaces the help URI; a missing one just logs a
                    // warning.
                    SetHelpURI(new Uri(basepath));
                } else {
                    LogManager.Logger.Warning(string.Format("An invalid help file was requested. '{0}' could not be found.", basepath));
                }
            } catch (Exception ex) {
                LogManager.Logger.Error(ex, string.Format("An invalid help file was requested. Unable to parse the supplied value '{0}'. {1}", relativeHelpPath, ex.Message));
            }
        }       

        /// <summary>
        /// The HelpURI setter stores an absolute URI directly, with no existence check and without
        /// updating RelativeHelpPath.
        /// </summary>
        private void SetHelpURI(Uri uri) {
            helpURI = uri;            
        }

        /// <summary>
        /// Method for determining whether a message is already displayed on the wizard step by finding the message based on its ID.
        /// </summary>
        /// <param name="msgId"></param>
        /// <returns>True if the message was found; otherwise false</returns>
        private bool FindMessage(string msgId) {
            // A message's ID is its element Name, set in AddMessage only when an ID is given.
            // Messages without an ID are never matched.
            bool foundMessage = false;
            foreach (System.Windows.UIElement element in dpMessages.Children) {
                if (element is ContentControl && ((ContentControl)element).Name == msgId) {
                    foundMessage = true;
                    break;
                }
            }
            return foundMessage;
        }

        /// <summary>
        /// Request to navigate to a content hyperlink.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMessageRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e) {
            // Opens the link outside the app with the shell's default handler. Marking the event
            // handled stops the hosting navigation from following it as well.
            System.Diagnostics.Process.Start(e.Uri.AbsoluteUri);
            e.Handled = true;
        }

        /// <summary>
        /// Project all of the wizard panel existing content to a new wizard panel.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInitialized(EventArgs e) {
            // Content still holds the XAML-declared children at this point. They are wrapped into
            // the new layout, and Content is only replaced at the very end.
            base.OnInitialized(e);

            //  Create a new host content presenter and populate it with the
            //  contents of this control.
            ContentPresenter _contentContainer = new ContentPresenter();
            _contentContainer.Content = Content;

            //  Create a new Grid that will host the container panes.
            Grid _mainGrid = new Grid();
            RowDefinition rd1 = new RowDefinition();
            rd1.Height = System.Windows.GridLength.Auto;
            _mainGrid.RowDefinitions.Add(rd1);
            RowDefinition rd2 = new RowDefinition();
            rd2.Height = new System.Windows.GridLength(15);
            _mainGrid.RowDefinitions.Add(rd2);
            RowDefinition rd3 = new RowDefinition();
            _mainGrid.RowDefinitions.Add(rd3);
            RowDefinition rd4 = new RowDefinition();
            rd4.Height = System.Windows.GridLength.Auto;
            _mainGrid.RowDefinitions.Add(rd4);

            //  Create the header title containing the step title.
            lblTitle = new Label();
            // The title, help button and back button all share row 0. The buttons are
            // right-aligned and overlap each other, and only one of them is visible at a time.
            Grid.SetRow(lblTitle, 0);
            lblTitle.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            lblTitle.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            lblTitle.Content = stepTitle;
            // TryFindResource returns null for a missing key, so an unstyled label is used instead
            // of throwing. The same holds for the other styles and templates looked up here.
            lblTitle.Style = (System.Windows.Style)this.TryFindResource("StepPageTitle");
            _mainGrid.Children.Add(lblTitle);

            System.Windows.Controls.ToolTip helpToolTip = new ToolTip();
            helpToolTip.Content = string.Format("Show help for the {0} step", stepTitle);
            btnHelp = new System.Windows.Controls.Button();
            Grid.SetRow(btnHelp, 0);
            btnHelp.Style = (System.Windows.Style)this.TryFindResource("TempHelpButton");
            btnHelp.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            btnHelp.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            btnHelp.Height = 24;
            btnHelp.Width = 24;
            btnHelp.Click += new System.Windows.RoutedEventHandler(this.OnHelpClick);
            btnHelp.ToolTip = helpToolTip;
            // Starts hidden and is shown only after a help container has been added successfully.
            btnHelp.Visibility = System.Windows.Visibility.Hidden;
            _mainGrid.Children.Add(btnHelp);

            System.Windows.Controls.ToolTip backToolTip = new ToolTip();
            backToolTip.Content = string.Format("Return to the {0} step", stepTitle);
            btnBack = new System.Windows.Controls.Button();
            Grid.SetRow(btnBack, 0);
            btnBack.Style = (System.Windows.Style)this.TryFindResource("TempReturnButton");
            btnBack.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            btnBack.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            btnBack.Height = 24;
            btnBack.Width = 24;
            btnBack.Click += new System.Windows.RoutedEventHandler(this.OnBackClick);
            btnBack.ToolTip = backToolTip;
            btnBack.Visibility = System.Windows.Visibility.Hidden;
            _mainGrid.Children.Add(btnBack);

            //  Add the top line rule.
            Rectangle _titleLine = new Rectangle();
            Grid.SetRow(_titleLine, 1);
            _titleLine.Fill = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#FF1699CD");
            _titleLine.Height = 1;
            _titleLine.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            _mainGrid.Children.Add(_titleLine);

            // Add the main content container.
            svContent = new ScrollViewer();
            Grid.SetRow(svContent, 2);
            svContent.Content = _contentContainer;
            svContent.Template = (System.Windows.Controls.ControlTemplate)this.TryFindResource("ContentScrollViewer");
            _mainGrid.Children.Add(svContent);

            // Add the message container.           
            dpMessages = new DockPanel();
            // Leaves the height unset so the Auto row sizes to the stacked messages.
            dpMessages.ClearValue(System.Windows.FrameworkElement.HeightProperty);
            Grid.SetRow(dpMessages, 3);
            _mainGrid.Children.Add(dpMessages);

            // Add the help container.
            if (this.helpURI != null) {
                try {
                    bool addHelpContainer = true;
                    switch (helpConversion) {
                        case HelpConversion.HtmlToXaml:
                            // Conversion reads from LocalPath, so it only works with file URIs.
                            // Any other URI logs an error and leaves help hidden.
                            if (helpURI.IsFile) {
                                svHelpContent = new FlowDocumentScrollViewer();
                                // Help shares row 2 with the content and is switched in by
                                // visibility.
                                Grid.SetRow(svHelpContent, 2);

                                //  Create a flow document viewer to host the converted content.
                                FlowDocument document = new FlowDocument();

                                //  Get the contents of the html file specified as the help uri.
                                string htmlContent;
                                using (StreamReader sr = new StreamReader(helpURI.LocalPath)) {
                                    htmlContent = sr.ReadToEnd();
                                }

                                string xamlContent = WizardFramework.ContentConversion.HtmlToXamlConverter.ConvertHtmlToXaml(htmlContent, false);
                                // The converted XAML is encoded as UTF-8 so that all
                                // characters in it are kept in the loaded document.
                                using (System.IO.MemoryStream ms = new System.IO.MemoryStream(new System.Text.UTF8Encoding().GetBytes(xamlContent))) {
                                    TextRange range = new TextRange(document.ContentStart, document.ContentEnd);
                                    range.Load(ms, System.Windows.DataFormats.Xaml);
                                }

                                //  Add the content to the panel help container.
                                svHelpContent.Document = document;
                                svHelpContent.Visibility = System.Windows.Visibility.Hidden;
                                _mainGrid.Children.Add(svHelpContent);
                            } else {
                                LogManager.Logger.Error(string.Format("{0} - Conversion of the help file was requested, but the supplied URI ({1}) is not a file.", this.GetType().Name, helpURI.AbsoluteUri));
                                addHelpContainer = false;
                            }
                            break;
                        default:     
                            // Host the remote content in a frame.
                            frameHelp = new System.Windows.Controls.Frame();
                            Grid.SetRow(frameHelp, 2);
                            frameHelp.NavigationUIVisibility = System.Windows.Navigation.NavigationUIVisibility.Hidden;
                            frameHelp.Visibility = System.Windows.Visibility.Hidden;
                            // The frame starts loading while hidden. The first help click
                            // refreshes it.
                            frameHelp.Source = helpURI;
                            _mainGrid.Children.Add(frameHelp);
                            break;
                    }
                    if (addHelpContainer) {
                        //  Add the help button for the step panel now that the help content is available.
                        ShowHelpButton();
                    } else {
                        //  If the help content is not properly retrieved or set we hide the help button.
                        HideHelpButton();
                    }
                } catch (Exception ex) {
                    // If building the help fails, the exception is logged and the help button
                    // keeps its initial Hidden state.
                    LogManager.Logger.Error(ex, string.Format("{0} - Failed to create a help panel. {1}", this.GetType().Name, ex.Message));
                }
            } else {
                // Hide the help button; we have no help to display
                HideHelpButton();
            }

            //  Host the real content in this control.
            Content = _mainGrid;
        }

        /// <summary>
        /// Adds an error message to the step panel.
        /// </summary>
        /// <param name="message"></param>
        public void AddErrorMessage(string message) {
            AddErrorMessage(null, message);
        }

        /// <summary>
        /// Adds an error message to a step panel with an assigned message id property.
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="message"></param>
        public void AddErrorMessage(string msgId, string message) {
            // Template names select the resource template that styles each message kind. The
            // hyperlink variants use separate templates.
            AddMessage(msgId, message, "StepPanelErrorMessage", null, null);
        }

        /// <summary>
        /// Adds a list of error messages to the step panel.
        /// </summary>
        /// <param name="messages"></param>
        public void AddErrorMessages(string[] messages) {
            // Array and list overloads add each message without an ID, so duplicates are never
            // suppressed.
            foreach(string m in messages) {
                this.AddErrorMessage(m);
            }
        }

        /// <summary>
        /// Adds a list of error messages to the step panel.
        /// </summary>
        /// <param name="messages"></param>
        public void AddErrorMessages(List<string> messages) {
            foreach (string m in messages) {
                AddErrorMessage(m);
            }
        }

        /// <summary>
        /// Add an error message containing a hyperlink to the step panel.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="navigateUri"></param>
        public void AddErrorMessage(string message, Uri navigateUri) {
            AddErrorMessage(null, message, navigateUri);
        }

        /// <summary>
        /// Add an error message containing a hyperlink to the step panel.
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="message"></param>
        /// <param name="navigateUri"></param>
        public void AddErrorMessage(string msgId, string message, Uri navigateUri) {
            AddMessage(msgId, message, "StepPanelUriErrorMessage", navigateUri, "ErrorHyperlinkContent");
        }

        /// <summary>
        /// Add an info message to the step panel.
        /// </summary>
        /// <param name="message"></param>
        public void AddInfoMessage(string message) {
            AddInfoMessage(null, message);
        }

        /// <summary>
        /// Add an info message to the step panel with an assigned message id property.
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="message"></param>
        public void AddInfoMessage(string msgId, string message) {
            AddMessage(msgId, message, "StepPanelInfoMessage", null, null);
        }

        /// <summary>
        /// Adds a list of info messages to the step panel.
        /// </summary>
        /// <param name="messages"></param>
        public void AddInfoMessages(string[] messages) {
            foreach (string m in messages) {
                this.AddInfoMessage(m);
            }
        }

        /// <summary>
        /// Adds a list of info messages to the step panel.
        /// </summary>
        /// <param name="messages"></param>
        public void AddInfoMessages(List<string> messages) {
            foreach (string m in messages) {
                AddInfoMessage(m);
            }
        }

        /// <summary>
        /// Add a warning message to the step panel.
        /// </summary>
        /// <param name="message"></param>
        public void AddWarningMessage(string message) {
            AddWarningMessage(null, message);
        }

        /// <summary>
        /// Add a warning message to the step panel with an assigned message id property.
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="message"></param>
        public void AddWarningMessage(string msgId, string message) {
            AddMessage(msgId, message, "StepPanelWarningMessage", null, null);
        }

        /// <summary>
        /// Adds a list of warning messages to the step panel.
        /// </summary>
        /// <param name="messages"></param>
        public void AddWarningMessages(string[] messages) {
            foreach (string m in messages) {
                AddWarningMessage(m);
            }
        }

        /// <summary>
        /// Adds a list of warning messages to the step panel.
        /// </summary>
        /// <param name="messages"></param>
        public void AddWarningMessages(List<string> messages) {
            foreach (string m in messages) {
                AddWarningMessage(m);
            }
        }

        /// <summary>
        /// Method for adding different messages to the wizard panel, determines how to add based on supplied parameters.
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="message"></param>
        /// <param name="templateName"></param>
        /// <param name="navigateUri"></param>
        /// <param name="hyperlinkStyle"></param>
        protected void AddMessage(string msgId, string message, string templateName, Uri navigateUri, string hyperlinkStyle) {
            bool addMessage = true;
            // A message with an ID that is already shown is skipped, so repeated validation runs
            // don't stack duplicates. Messages without an ID are always added.
            if (msgId != null && FindMessage(msgId)) {
                addMessage = false;
            }
            if (addMessage) {
                ContentControl content = new ContentControl();
                // A missing template resource leaves the default ContentControl template in place.
                content.Template = (System.Windows.Controls.ControlTemplate)this.TryFindResource(templateName);
                if (navigateUri == null) {
                    content.Content = message;
                } else {
                    // The last "support" word of the message becomes the hyperlink; without it, the last word does.
                    Run runBefore = new Run();   
                    Run runAfter = new Run();
                    Hyperlink hyperlink = new Hyperlink();

                    if (message.ToLower().Contains("support")) {
                        // The search is case-insensitive, so the link keeps the message's own
                        // casing. Example: "Contact Support now" gives "Contact ", a link
                        // "Support", then " now". The number 7 is the length of "support".
                        runBefore.Text = message.Substring(0, message.ToLower().LastIndexOf("support"));
                        runAfter.Text = message.Substring(message.ToLower().LastIndexOf("support") + 7); // This splits the support wording from the message
                        hyperlink.Inlines.Add(message.Substring(message.ToLower().LastIndexOf("support"), 7));
                    } else {
                        // Without a space, LastIndexOf returns -1, so the before-text is empty and
                        // the whole message becomes the link. Example: "See details here" gives
                        // "See details " plus a link "here".
                        runBefore.Text = message.Substring(0, message.ToLower().LastIndexOf(" ") + 1);
                        runAfter.Text = string.Empty;
                        hyperlink.Inlines.Add(message.Substring(message.ToLower().LastIndexOf(" ") + 1));
                    }
                    hyperlink.NavigateUri = navigateUri;
                    hyperlink.Style = (System.Windows.Style)this.TryFindResource(hyperlinkStyle);
                    hyperlink.RequestNavigate += new System.Windows.Navigation.RequestNavigateEventHandler(OnMessageRequestNavigate);
                    System.Windows.Controls.TextBlock textBlock = new TextBlock();
                    textBlock.Inlines.Add(runBefore);
                    textBlock.Inlines.Add(hyperlink);
                    textBlock.Inlines.Add(runAfter);
                    textBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
                    textBlock.Style = (System.Windows.Style)this.TryFindResource("ErrorTextBlockContent");
                    content.Content = textBlock;
                }
                if (msgId != null) {
                    // The ID is assigned as the element Name, so it has to be a valid WPF name,
                    // for example with no spaces or leading digit.
                    content.Name = msgId;
                }
                // Each message is docked to the top, so messages stack in the order they were
                // added.
                DockPanel.SetDock(content, Dock.Top);
                this.dpMessages.Children.Add(content);
            }
        }       

        /// <summary>
        /// Enables or disables the Help button depending on whether the panel is processing.
        /// </summary>
        public void SetProcessing(bool processing) {
            // Only the help button is affected. The back button stays usable during processing.
            btnHelp.IsEnabled = !processing;
        }

        /// <summary>
        /// Clears all messages. 
        /// </summary>
        public void ClearMessages() {
            this.dpMessages.Children.Clear();
        }      

        /// <summary>
        /// Removes a specific message based on the message ID.
        /// </summary>
        /// <param name="msgId"></param>
        public void RemoveMessage(string msgId) {
            // The loop runs backwards because removing items shifts later indexes. Every message
            // with a matching ID is removed, not just the first.
            for (int i=dpMessages.Children.Count-1; i>=0; i--) {
                if (dpMessages.Children[i] is ContentControl && ((ContentControl)dpMessages.Children[i]).Name == msgId) {
                    dpMessages.Children.Remove(dpMessages.Children[i]);
                }
            }
        }

        /// <summary>
        /// Returns the URI of the help being presented
        /// </summary>
        public Uri HelpURI {
            get {
                return helpURI;
            }
            set {
                SetHelpURI(value);
            }
        }

        /// <summary>
        /// Returns the panel's step title
        /// </summary>
        public string StepTitle {
            get {
                return stepTitle;
            }
            set {
                stepTitle = value;
            }
        }

        /// <summary>
        /// Returns the relative path of the panel's help content
        /// </summary>
        public string RelativeHelpPath {
            get {
                return this.relativeHelpPath;
            }
            set {
                // Resolves the path against the entry assembly's directory and substitutes the
                // culture code. When the file is missing, HelpURI keeps its earlier value.
                SetHelpURI(value);
            }
        }
        
        /// <summary>
        /// Returns the conversion type
        /// </summary>
        public HelpConversion HelpConversion {
            get {
                return this.helpConversion;
            }
            set {
                this.helpConversion = value;
            }
        }
    }
}
