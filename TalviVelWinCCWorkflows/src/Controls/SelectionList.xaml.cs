/*
 * Window that lists the items picked for a restore under a prompt that depends on the restore
 * type. Each time the window is activated, it rebuilds the list's columns and prompt from the
 * SelectionListViewModel in DataContext: vSphere modes get VM or VMDK columns, and every other
 * mode gets database columns headed by the SQL instance name. A handler on the column header
 * thumbs keeps column widths between 40 and 260 pixels while they are dragged. F1 opens web help
 * for this window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TalviVel.UI.Shared.Business;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.WizardFramework.UI.Windows;
using TalviVel.WinCC.UserControls.Code;
using TalviVel.WinCC.UserControls.Resources;
using TalviVel.WinCC.Workflows.Code;

namespace TalviVel.WinCC.Workflows.Controls
{
    /// <summary>
    /// Interaction logic for SelectionList.xaml
    /// </summary>
    public partial class SelectionList : Window, IHelp
    {
        private bool runningClassicWindowsOS = System.Environment.OSVersion.Version.Major < 6;

        public SelectionList()
        {
            InitializeComponent();

            #region Configure Listview for dynamic columns
            // handledEventsToo is true because the column header marks DragDelta as handled;
            // without it, Thumb_DragDelta would never run.
            this.IncludeList.AddHandler(
                    Thumb.DragDeltaEvent,
                    new DragDeltaEventHandler(Thumb_DragDelta),
                    true
                );
            #endregion
            this.ApplyStyle();
            this.CloseButton.Focus();
        }

        /// <summary>
        /// DataContext must already be a SelectionListViewModel when the window is first activated,
        /// or the cast throws. Columns are rebuilt on every activation, not only the first.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            SelectionListViewModel viewModel = (SelectionListViewModel)this.DataContext;
            this.SetIncludeListLabel(viewModel.RestoreMode);
        }

        private void SetIncludeListLabel(EnumeratedType mode)
        {
            // Any mode that is not a VSphereRestoreMode, such as a SQL restore, goes to the
            // database branch.
            if (mode is VSphereRestoreMode)
            {
                VSphereRestoreMode restoreMode = (VSphereRestoreMode)mode;
                ViewHelper.CreateGridView(IncludeList, ViewFactory.GetSelectionListViewColumns(restoreMode));
                // Only the VirtualMachines mode gets the VM prompt; every other vSphere mode gets
                // the VMDK prompt.
                labelIncludeList.Content = ((EnumeratedType)restoreMode == VSphereRestoreMode.VirtualMachines) ? SharedResource.SelectionListSelectItemPrompt_VM : SharedResource.SelectionListSelectItemPrompt_VMDK;
            }
            else
            {
                ViewHelper.CreateGridView(IncludeList, ViewFactory.GetSelectionListViewColumns());
                // Runs the instance name through DisplaySqlNameConverter, so the default instance
                // reads "<Default>" in the prompt. Passing a null culture is harmless because the
                // converter ignores culture.
                string displayInstanceName = (string)new DisplaySqlNameConverter().Convert(((SelectionListViewModel)this.DataContext).InstanceName, typeof(string), null, null);
                labelIncludeList.Content = String.Format(SharedResource.RestoreSummary_DatabasesToRestore, displayInstanceName);
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clamps a column to 40 to 260 pixels while its header is dragged.
        /// </summary>
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            int minSize = 40;
            int maxSize = 260;

            System.Windows.Controls.GridViewColumnHeader columnHeader = (e.OriginalSource as System.Windows.Controls.Primitives.Thumb).TemplatedParent as System.Windows.Controls.GridViewColumnHeader;
            if (columnHeader != null)
            {
                // ActualWidth is checked after the drag step is applied, so a step that goes past
                // a limit is pulled back to that limit. For example, a drag to 275 is set to 260.
                if (columnHeader.Column.ActualWidth < minSize)
                {
                    columnHeader.Column.Width = minSize;
                }
                if (columnHeader.Column.ActualWidth > maxSize)
                {
                    columnHeader.Column.Width = maxSize;
                }
            }
        }

        public void ApplyStyle()
        {
            BrushConverter converter = new BrushConverter();
            Brush brush = (Brush)converter.ConvertFrom("#003399");

            if (!runningClassicWindowsOS)
            {
                this.labelIncludeList.Foreground = brush;
                this.labelIncludeList.FontSize = 14;
                this.windowButtonBar.Background = SystemColors.ControlBrush;
            }

        }
        /// <summary>
        /// Sets this window's help topic before showing web help, so the help shown matches this
        /// window.
        /// </summary>
        private void keyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.F1)
            {
                WebHelpManager.WebHelp.CurrentSetHelpTopicID = this.HelpTopicID;
                WebHelpManager.WebHelp.DisplayWebHelp();
            }
        }

        public int HelpTopicID
        {
            get
            {
                return HelpIdConverter.ConvertHelpResourceToID(ContextSensitiveHelpTopics.SelectList);
            }
        }

    }
}
