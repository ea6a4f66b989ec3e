/*
 * One culture's display text and description for a quick link.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class QuickLinkTextDto
    {
        public string Text { get; set; }
        public string Description { get; set; }
        public string Culture { get; set; }
    }
}
