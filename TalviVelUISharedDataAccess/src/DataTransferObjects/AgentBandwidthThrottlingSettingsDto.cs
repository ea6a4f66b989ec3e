/*
 * Holds a stored bandwidth throttling schedule and turns it into the SOAP
 * BandwidthThrottlingSettings that the agent API takes. The id and the two timestamps are not
 * sent.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class AgentBandwidthThrottlingSettingsDto
    {
        public int id;
        public string daysOfWeek;
        public bool disabled;
        public string startTime;
        public string endTime;
        public int? maxBandwidth;
        public DateTime createdOn;
        public DateTime lastUpdatedOn;

        public BandwidthThrottlingSettings ToSoapObject()
        {
            // Surrounding whitespace is trimmed, so daysOfWeek, startTime and endTime must not be
            // null. A missing maxBandwidth is sent as 0.
            BandwidthThrottlingSettings soapodsettings = new BandwidthThrottlingSettings
            {
                daysOfWeek = daysOfWeek.Trim(),
                disabled = disabled,
                endTime = endTime.Trim(),
                startTime = startTime.Trim(),
                maxBandwidth = (maxBandwidth.HasValue) ? maxBandwidth.Value : 0
            };
            return soapodsettings;
        }
    }
}
