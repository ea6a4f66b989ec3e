namespace TalviVel.Shared.Constants
{
    public enum AgentType
    {
        Undefined,
        Archive,
        ClusterHost,
        Desktop,
        EdpmAppliance,
        HyperVCoordinator,
        ISeries,
        SBE,
        Server,
        VSphereAppliance,
        Vda,
        VirtualServer,
        WindowsRecoveryAgent
    }
}
