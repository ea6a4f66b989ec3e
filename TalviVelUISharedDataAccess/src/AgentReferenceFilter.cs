/*
 * Chooses which agent ids LoadAgentReferences returns.
 */
namespace TalviVel.UI.Shared.DataAccess
{
    public enum AgentReferenceFilter
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        OnlineOnly = 1,
        EdpmOnly,
        ExceptEdpm
    }
}
