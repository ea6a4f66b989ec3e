namespace TalviVel.UI.Shared.Windows
{
    /// <summary>
    /// Defines selection modes for user control provided by the source section view.
    /// </summary>
    public enum TreeViewSelectionModes
    {
        /// <summary>
        /// Indicates that a user has the ability to check boxes that represent nodes in a tree structure.
        /// </summary>
        CheckBoxTree,
        /// <summary>
        /// Indicates that a user has the ability to check boxes that represent nodes in a list.
        /// </summary>
        CheckBoxList,
        /// <summary>
        /// Indicates that a user has the ability to select nodes in a tree structure.
        /// </summary>
        SelectionTree,
        /// <summary>
        /// Indicates that a user selects items (leaf nodes) only.
        /// </summary>
        SelectItemsOnly,
        /// <summary>
        /// Indicates that a user selects folders (container nodes) only.
        /// </summary>
        SelectFoldersOnly,
        /// <summary>
        /// Indicates that a user selects files.
        /// </summary>
        Files
    }
}
