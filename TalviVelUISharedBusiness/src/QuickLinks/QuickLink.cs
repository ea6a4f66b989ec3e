/*
 * Represents a quick link as an id, an optional order, a URL and per-culture texts, and converts
 * to and from its data transfer object. Validate gathers every URL, text and duplicate-culture
 * problem into one list and throws them together. It relies on ValidateUrl for the URL check and
 * on CulturesNotUnique for the culture check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Resources;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.QuickLinks
{
    public class QuickLink : IQuickLink
    {
        /// <summary>
        /// Leaves Texts null, so Texts has to be set before Validate or ToDataTransferObject, which
        /// both enumerate it.
        /// </summary>
        public QuickLink()
        {
        }

        public QuickLink(QuickLinkDto quickLinkDto)
        {
            if (quickLinkDto == null)
            {
                throw new ArgumentNullException("quickLinkDto");
            }

            Id = quickLinkDto.Id;
            Order = quickLinkDto.Order;
            Url = quickLinkDto.Url;
            // The DTO's Texts must be non-null here; each entry is wrapped and exposed through its
            // interface.
            Texts = quickLinkDto.Texts.Select(dto => new QuickLinkText(dto)).Cast<IQuickLinkText>().ToArray();
        }

        public int Id { get; set; }

        public int? Order { get; set; }

        public string Url { get; set; }

        public IQuickLinkText[] Texts { get; set; }

        public QuickLinkDto ToDataTransferObject()
        {
            var quickLinkDto = new QuickLinkDto
            {
                Order = Order,
                Id = Id,
                Url = Url,
                Texts = Texts.Select(dto => dto.ToDataTransferObject()).ToArray()
            };

            return quickLinkDto;
        }

        public void Validate(IEnumerable<CultureDto> supportedCultures, IEnumerable<System.Globalization.CultureInfo> availableCultures)
        {
            var validationErrors = new List<ValidationError>();

            if (string.IsNullOrEmpty(Url))
            {
                validationErrors.Add(new ValidationError(ValidationErrorReason.QuickLinkUrlIsRequired, "Url"));
            }
            else if (!ValidateUrl(Url))
            {
                validationErrors.Add(new ValidationError(ValidationErrorReason.QuickLinkUrlIsInvalid, "Url"));
            }

            // Each text is validated with its position in the array alongside both culture lists,
            // and its errors join the shared list.
            for (var index = 0; index < Texts.Length; index++)
            {
                var quickLinkText = Texts[index];
                var errors = quickLinkText.Validate(index, supportedCultures, availableCultures);
                validationErrors.AddRange(errors);
            }

            if (CulturesNotUnique(Texts))
            {
                validationErrors.Add(new ValidationError(ValidationErrorReason.QuickLinkDublicatedCulture, "Culture"));
            }

            // Errors are thrown only after all checks have run, so one call reports every problem
            // rather than just the first.
            if (validationErrors.Count > 0)
            {
                throw new ValidationBusinessException(validationErrors);
            }
        }

        internal static bool ValidateUrl(string textUrl)
        {
            Uri validatedUri;

            var result = Uri.TryCreate(textUrl, UriKind.RelativeOrAbsolute, out validatedUri);

            if (result && validatedUri.IsAbsoluteUri)
            {
                var allowedSchemes = new List<string> { Uri.UriSchemeHttp, Uri.UriSchemeHttps, Uri.UriSchemeFtp};
                result = allowedSchemes.Contains(validatedUri.Scheme);
            }

            return result;
        }

        private static bool CulturesNotUnique(IEnumerable<IQuickLinkText> values)
        {
            // Only one duplicate-culture error is added however many cultures repeat, since this
            // reports only whether any group has more than one entry.
            return values.GroupBy(x => x.Culture)
                          .Where(g => g.Count() > 1)
                          .Any();
        }
    }
}
