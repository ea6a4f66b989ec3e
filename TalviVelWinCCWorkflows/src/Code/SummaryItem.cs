using System.Drawing;
using TalviVel.UI.Shared.Business.Jobs.Restore;

namespace TalviVel.WinCC.Workflows.Code
{
    /// <summary>
    /// One line of the restore summary. The wizard model keeps the lines by name, and the pages
    /// fill them through ExtensionMethods.Add, which passes its arguments to a constructor here.
    /// </summary>
    public class SummaryItem
    {
        public SummaryItem()
        {
        }

        public SummaryItem(string name, ItemType itemType, string value)
        {
            this.Name = name;
            this.ItemType = itemType;
            this.Value = value;
        }

        /// <summary>
        /// A line with an image opens the selection list.
        /// </summary>
        public SummaryItem(string name, ItemType itemType, string value, string description, Bitmap image, object tag)
            : this(name, itemType, value)
        {
            this.Image = image;
        }

        public string Name { get; private set; }

        public ItemType ItemType { get; private set; }

        public string Value { get; set; }

        public Bitmap Image { get; private set; }
    }
}
