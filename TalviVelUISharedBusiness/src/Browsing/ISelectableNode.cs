/*
 * A node whose Selected state can be read and set.
 */
namespace TalviVel.UI.Shared.Business.Browsing
{
    public interface ISelectableNode : INode
    {
        bool Selected { get; set; }
    }
}
