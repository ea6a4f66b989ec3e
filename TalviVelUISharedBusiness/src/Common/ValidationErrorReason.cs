/*
 * Lists the reasons a validation of retention or quick link settings can fail, numbered implicitly
 * from RetentionNameCannotBeEmpty = 0.
 */
namespace TalviVel.UI.Shared.Business.Common
{
    public enum ValidationErrorReason
    {
        /// <summary>
        /// The Retention reasons take values 0 to 6.
        /// </summary>
        RetentionNameCannotBeEmpty = 0,
        RetentionOnlineDaysNumberInvalid,
        RetentionOnlineCopiesNumberInvalid,
        RetentionArchiveDaysNumberInvalid,
        RetentionNameDoesNotMatchPattern,
        RetentionNameMustBeUnique,
        RetentionMaximumCountExceeded,
        /// <summary>
        /// The QuickLink reasons take values 7 to 15. Inserting a member anywhere renumbers every
        /// later one, which matters wherever these numbers are stored or compared.
        /// </summary>
        QuickLinkCultureIsInvalid,
        QuickLinkCultureIsRequired,
        QuickLinkDublicatedCulture,
        QuickLinkTextIsRequired,
        QuickLinkDescriptionIsRequired,
        QuickLinkUrlIsInvalid,
        QuickLinkUrlIsRequired,
        QuickLinkCultureIsNotSupported,
        QuickLinkCultureIsNotAvailable
    }
}
