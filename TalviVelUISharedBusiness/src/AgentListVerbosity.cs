/*
 * Levels of detail passed to agent list loads, from header only up to company name.
 */
namespace TalviVel.UI.Shared.Business
{
    public enum AgentListVerbosity
    {
        HeaderOnly,
        Normal,
        WithCompanyName
    }
}
