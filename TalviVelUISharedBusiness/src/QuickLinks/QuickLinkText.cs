using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.QuickLinks
{
    /// <summary>
    /// The label and description of a quick link in one culture.
    /// </summary>
    public class QuickLinkText : IQuickLinkText
    {
        public QuickLinkText(QuickLinkTextDto quickLinkTextDto)
        {
            if (quickLinkTextDto == null)
            {
                throw new ArgumentNullException("quickLinkTextDto");
            }

            Culture = quickLinkTextDto.Culture;
            Text = quickLinkTextDto.Text;
            Description = quickLinkTextDto.Description;
        }

        public string Culture { get; set; }

        public string Text { get; set; }

        public string Description { get; set; }

        public QuickLinkTextDto ToDataTransferObject()
        {
            return new QuickLinkTextDto { Culture = Culture, Text = Text, Description = Description };
        }

        /// <summary>
        /// The offending property is named with the text's index, e.g. "Texts[1].Culture".
        /// </summary>
        public IEnumerable<ValidationError> Validate(int index, IEnumerable<CultureDto> supportedCultures,
                                                     IEnumerable<CultureInfo> availableCultures)
        {
            var errors = new List<ValidationError>();
            string prefix = string.Format("Texts[{0}].", index);

            if (string.IsNullOrEmpty(Culture))
            {
                errors.Add(new ValidationError(ValidationErrorReason.QuickLinkCultureIsRequired, prefix + "Culture"));
            }
            else if (!CultureInfo.GetCultures(CultureTypes.AllCultures).Any(c => string.Equals(c.Name, Culture, StringComparison.OrdinalIgnoreCase)))
            {
                errors.Add(new ValidationError(ValidationErrorReason.QuickLinkCultureIsInvalid, prefix + "Culture"));
            }
            else if (!supportedCultures.Any(c => string.Equals(c.Culture, Culture, StringComparison.OrdinalIgnoreCase)))
            {
                errors.Add(new ValidationError(ValidationErrorReason.QuickLinkCultureIsNotSupported, prefix + "Culture"));
            }
            else if (!availableCultures.Any(c => string.Equals(c.Name, Culture, StringComparison.OrdinalIgnoreCase)))
            {
                errors.Add(new ValidationError(ValidationErrorReason.QuickLinkCultureIsNotAvailable, prefix + "Culture"));
            }

            if (string.IsNullOrEmpty(Text))
            {
                errors.Add(new ValidationError(ValidationErrorReason.QuickLinkTextIsRequired, prefix + "Text"));
            }

            if (string.IsNullOrEmpty(Description))
            {
                errors.Add(new ValidationError(ValidationErrorReason.QuickLinkDescriptionIsRequired, prefix + "Description"));
            }

            return errors;
        }
    }
}
