/*
 * A quick link with an optional order, an id, a URL and per-culture texts. Validate checks it
 * against the supported and available cultures, and ToDataTransferObject converts it to a
 * QuickLinkDto.
 */
using System.Collections.Generic;
using System.Globalization;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.QuickLinks
{
    public interface IQuickLink
    {
        int? Order { get; set; }
        int Id { get; set; }
        IQuickLinkText[] Texts { get; set; }
        string Url { get; set; }
        QuickLinkDto ToDataTransferObject();
        void Validate(IEnumerable<CultureDto> supportedCultures,
            IEnumerable<CultureInfo> availableCultures);
    }
}
