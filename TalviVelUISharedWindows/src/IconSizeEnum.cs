namespace TalviVel.UI.Shared.Windows
{
    /// <summary>
    /// Provides values for specifying the icon size to use when drawing tree view item images.
    /// </summary>
    public enum IconSizeEnum
    {
        /// <summary>
        /// Indicates no icon.
        /// </summary>
        size_none = 0,
        /// <summary>
        /// Indicates an icon is size 16x16.
        /// </summary>
        size16 = 16,
        /// <summary>
        /// Indicates an icon is size 24x24.
        /// </summary>
        size24 = 24,
        /// <summary>
        /// Indicates an icon is size 32x32.
        /// </summary>
        size32 = 32,
        /// <summary>
        /// Indicates an icon is size 48x48.
        /// </summary>
        size48 = 48,
        /// <summary>
        /// Indicates an icon is size 64x64.
        /// </summary>
        size64 = 64,
        /// <summary>
        /// Indicates an icon is size 96x96.
        /// </summary>
        size96 = 96,
        /// <summary>
        /// Indicates an icon is size 128x128.
        /// </summary>
        size128 = 128,
        /// <summary>
        /// Indicates an icon is size 256x256.
        /// </summary>
        size256 = 256
    }
}
