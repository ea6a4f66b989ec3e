using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Browsing
{
    /// <summary>
    /// A browse request must be convertible to the SOAP ObjectBrowseInfo sent to the agent.
    /// </summary>
    public interface IBrowseRequest
    {
        /// <summary>The starting location for the browse request.</summary>
        string StartLocation { get; }

        /// <summary>The desired page number for the browse response.</summary>
        /// <remarks>
        ///     If no value for <see cref="PageNumber"/> is specified, the last page of the response is returned.
        /// </remarks>
        uint PageNumber { get; set; }

        /// <summary>Increments <see cref="PageNumber"/>.</summary>
        void IncrementPageNumber();

        /// <summary>Converts this object to its equivalent raw object in the Agent SOAP API.
        /// This raw SOAP object is automatically serialized and transmitted to the Agent when a browse request is performed.</summary>
        ObjectBrowseInfo ToSoapObject();
    }
}
