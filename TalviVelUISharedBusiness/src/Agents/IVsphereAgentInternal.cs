namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// A vSphere agent as seen from inside the business layer.
    /// </summary>
    internal interface IVsphereAgentInternal : IVsphereAgent, IAgent, IAgentInternal
    {
    }
}
