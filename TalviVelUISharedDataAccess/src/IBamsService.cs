using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Interface defining properties and methods exposed by Boardwalk BAMS service
    /// </summary>
    public interface IBamsService
    {
        /// <summary>
        /// Service instance
        /// </summary>
        Ibuagent_management Reference { get; }
        /// <summary>
        /// Set the Url into the Service instance
        /// </summary>
        /// <param name="url"></param>
        void SetUrl(string url);
    }
}
