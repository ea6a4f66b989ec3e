/*
 * A node that can be opened, with or without credentials, and closed, and that reports whether it
 * is opened.
 */
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Browsing
{
    public interface IExpandableNode : INode
    {
        bool Opened { get; }
        void Open();
        void Open(Credentials credentials);
        void Close();
    }
}
