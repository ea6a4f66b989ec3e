using System;
using System.Windows;
using System.Windows.Controls;
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// Combo box of a job's safesets, where a safeset id may also be typed. The edit text of a
    /// chosen safeset is its id; the list shows each safeset's number and backup time in the
    /// agent's time zone.
    /// </summary>
    public class SafesetComboBox : ComboBox
    {
        public SafesetComboBox()
        {
            this.IsEditable = true;
            TextSearch.SetTextPath(this, "Id");
        }

        public TimeZoneInfo TimeZone { get; set; }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            Safeset safeset = item as Safeset;
            if (safeset != null)
            {
                ((ComboBoxItem)element).Content = new SafesetFormatter().BaseFormat(
                    new object[] { safeset.Id, safeset.Id, safeset.BackupTime, this.TimeZone }, false);
            }
        }
    }
}
