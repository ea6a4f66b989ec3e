using System.Windows.Media;
using TalviVel.UI.Shared.Business.Browsing;

namespace TalviVel.UI.Shared.Windows
{
    /// <summary>
    /// The base interface for source types that provide image sources for node representations.
    /// </summary>
    public interface IBrowseImageSource
    {
        /// <summary>
        /// Gets the image source for the given <see cref="INode"/> object.
        /// </summary>
        /// <param name="node">
        /// The <see cref="INode"/> for which the image source is requested.
        /// </param>
        /// <returns>
        /// An image source for the given <see cref="INode"/> object is returned.
        /// </returns>
        ImageSource GetImageForNode(INode node);
    }
}
