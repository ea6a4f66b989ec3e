namespace TalviVel.Shared.Constants
{
    public enum AgentManagementModes
    {
        AgentModeAllCW1,
        AgentModeHybridCW1,
        Normal,
        ReadOnly,
        RestrictedNormal
    }
}
