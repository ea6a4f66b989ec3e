using System.Collections.ObjectModel;
using System.Windows.Media;

namespace TalviVel.UI.Shared.Windows
{
    /// <summary>
    /// The public interface for the <see cref="TreeViewItemViewModel"/> type.
    /// </summary>
    public interface ITreeViewItemViewModel
    {
        /// <summary>
        /// Gets the read-only collection containing the child nodes of the node represented by the tree view item to which this instance pertains.
        /// </summary>
        ReadOnlyCollection<ITreeViewItemViewModel> Children { get; }

        /// <summary>
        /// Gets a value indicating if this <see cref="ITreeViewItemViewModel"/> instance has a dummy child.
        /// </summary>
        bool HasDummyChild { get; }

        /// <summary>
        /// Gets the icon image for the node for this instance.
        /// </summary>
        ImageSource IconImage { get; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the check box for this tree view item is checked.
        /// </summary>
        bool? IsChecked { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the tree view item containing the node represented by this instance is expanded.
        /// </summary>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the node represented by this instance is selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets the name of the node represented by this instance.
        /// </summary>
        string NodeName { get; }

        /// <summary>
        /// Gets the parent node of the node represented by this instance.
        /// </summary>
        ITreeViewItemViewModel Parent { get; }

        /// <summary>
        /// Verifies check state.
        /// </summary>
        void VerifyCheckState();

        /// <summary>
        /// Sets check state of this instance.
        /// </summary>
        /// <param name="value">
        /// The assigned state value.
        /// </param>
        /// <param name="updateChildren">
        /// A value indicating whether child check box states should be updated.
        /// </param>
        /// <param name="updateParent">
        /// A value indicating whether parent check box states should be updated.
        /// </param>
        void SetIsChecked(bool? value, bool updateChildren, bool updateParent);

        /// <summary>
        /// Gets a boolean indicating whether or not the tree view item is checkable.
        /// </summary>
        bool IsCheckable { get; }
    }
}
