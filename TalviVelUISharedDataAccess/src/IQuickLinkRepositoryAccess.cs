using System;
using System.Collections.Generic;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Provides access to the QuickLink(s)
    /// </summary>
    public interface IQuickLinkRepositoryAccess
    {
        /// <summary>
        /// Loads the quick link.
        /// </summary>
        /// <param name="quickLinkId">The quick link id.</param>
        /// <returns></returns>
        QuickLinkDto LoadQuickLink(Int32 quickLinkId);

        /// <summary>
        /// Loads the quick links.
        /// </summary>
        /// <returns></returns>
        IEnumerable<QuickLinkDto> LoadQuickLinks();

        /// <summary>
        /// Loads the supported cultures.
        /// </summary>
        /// <returns></returns>
        IEnumerable<CultureDto> LoadSupportedCultures();

        /// <summary>
        /// Saves the quick link.
        /// </summary>
        /// <param name="quickLink">The quick link.</param>
        void SaveQuickLink(List<QuickLinkDto> quickLink);

        /// <summary>
        /// Deletes the quick link.
        /// </summary>
        /// <param name="quickLinkId">The quick link id.</param>
        void DeleteQuickLink(Int32 quickLinkId);
    }
}
