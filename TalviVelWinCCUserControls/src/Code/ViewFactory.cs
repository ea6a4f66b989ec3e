using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;
using TalviVel.UI.Shared.Business.Jobs.Restore.VSphere;

namespace TalviVel.WinCC.UserControls.Code
{
    /// <summary>
    /// The grid-view columns of the catalog-browse lists and of the selection list. Rows are restore
    /// selection items (DisplayItem, DisplayContainer); the virtual machines of a share are rows
    /// with VMName, VMOSType and RecoveryAgentType.
    /// </summary>
    public static class ViewFactory
    {
        public static IEnumerable<GridViewColumn> GetCatalogBrowseViewColumns(VSphereRestoreMode restoreMode)
        {
            if (restoreMode == VSphereRestoreMode.FileFolders)
            {
                return new[] { Column("Name", new Binding("VMName")), Column("Guest OS", new Binding("VMOSType")), Column("Recovery agent", new Binding("RecoveryAgentType")) };
            }
            return GetSelectionListViewColumns(restoreMode);
        }

        public static IEnumerable<GridViewColumn> GetSelectionListViewColumns(VSphereRestoreMode restoreMode)
        {
            if (restoreMode == VSphereRestoreMode.VirtualMachines)
            {
                return new[] { Column("Name", new Binding("DisplayItem")) };
            }
            return new[] { Column("Name", new Binding("DisplayItem")), Column("Location", new Binding("DisplayContainer")) };
        }

        /// <summary>
        /// The databases of a SQL instance.
        /// </summary>
        public static IEnumerable<GridViewColumn> GetSelectionListViewColumns()
        {
            return new[] { Column("Database", new Binding("DisplayItem")) };
        }

        private static GridViewColumn Column(string header, BindingBase binding)
        {
            return new GridViewColumn { Header = header, DisplayMemberBinding = binding };
        }
    }
}
