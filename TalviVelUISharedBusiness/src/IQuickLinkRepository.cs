/*
 * Loads, saves and deletes quick links by integer id. Saving takes the available cultures, and
 * deletion returns an IQuickLink.
 */
using System.Collections.Generic;
using System.Globalization;
using TalviVel.UI.Shared.Business.QuickLinks;

namespace TalviVel.UI.Shared.Business
{
    public interface IQuickLinkRepository
    {
        IEnumerable<IQuickLink> LoadQuickLinks();

        IQuickLink LoadQuickLink(int quickLinkId);

        void SaveQuickLink(IQuickLink quickLink, IEnumerable<CultureInfo> availableCultures);

        IQuickLink DeleteQuickLink(int quickLinkId);
    }
}
