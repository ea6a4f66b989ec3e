/*
 * Signature for browse tree change handlers, which take a sender and BrowseTreeEventArgs.
 */
namespace TalviVel.UI.Shared.Business.Browsing
{
    public delegate void BrowseTreeChangedEventHandler(object sender, BrowseTreeEventArgs e);
}
