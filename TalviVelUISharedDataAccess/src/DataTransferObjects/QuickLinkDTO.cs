/*
 * A quick link: numeric id, URL, optional ordering and per-culture display texts.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class QuickLinkDto
    {
        public int Id { get; set; }
        public string Url { get; set; }
        public int? Order { get; set; }
        public QuickLinkTextDto[] Texts { get; set; }
    }
}
