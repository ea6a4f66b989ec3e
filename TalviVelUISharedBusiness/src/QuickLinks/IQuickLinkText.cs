/*
 * One culture's text and description for a quick link. Validate takes the text's index along with
 * the supported and available cultures and returns the errors it finds. ToDataTransferObject maps
 * the text to a QuickLinkTextDto.
 */
using System.Collections.Generic;
using System.Globalization;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.QuickLinks
{
    public interface IQuickLinkText
    {
        string Culture { get; set; }
        string Text { get; set; }
        string Description { get; set; }
        QuickLinkTextDto ToDataTransferObject();
        IEnumerable<ValidationError> Validate(int index, IEnumerable<CultureDto> supportedCultures,
                                              IEnumerable<CultureInfo> availableCultures);
    }
}
