using System.Collections.Generic;
using System.Windows.Controls;

namespace TalviVel.WinCC.UserControls.Code
{
    /// <summary>
    /// Gives a list view a grid view made of the given columns, replacing the columns it had.
    /// </summary>
    public static class ViewHelper
    {
        public static void CreateGridView(ListView listView, IEnumerable<GridViewColumn> columns)
        {
            GridView gridView = new GridView();
            foreach (GridViewColumn column in columns)
            {
                gridView.Columns.Add(column);
            }
            listView.View = gridView;
        }
    }
}
