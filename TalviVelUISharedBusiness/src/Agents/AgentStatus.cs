/*
 * Agent status values, numbered from zero, so Unconfigured is the default value.
 */
namespace TalviVel.UI.Shared.Business.Agents
{
    public enum AgentStatus
    {
        Unconfigured,

        Errors,

        Warnings,

        OK,
    }
}
