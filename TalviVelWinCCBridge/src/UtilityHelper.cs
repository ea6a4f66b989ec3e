namespace TalviVel.WinCC.Bridge
{
    using System;
    using TalviVel.Shared.Constants;
    using TalviVel.UI.Shared.Business.Agents.Configuration;
    using TalviVel.UI.Shared.Utility;

    /// <summary>
    /// Helpers shared by the ComBridge entry points.
    /// </summary>
    public static class UtilityHelper
    {
        /// <summary>
        /// Builds the address of an agent. SOAP talks plain HTTP; WCF and SSL_LOCAL go over HTTPS, whose
        /// certificates ComBridge caches under this address.
        /// </summary>
        /// <param name="agentAddress">Hostname or IP address of the Agent.</param>
        /// <param name="port">Port for the Agent.</param>
        /// <param name="directConsoleMode">WCF, SOAP or SSL_LOCAL, in any case.</param>
        /// <returns>The agent's address.</returns>
        public static Uri BuildAgentUri(string agentAddress, int port, string directConsoleMode)
        {
            var mode = EnumParser.Parse<DirectConsoleMode>(directConsoleMode);
            var scheme = mode == DirectConsoleMode.Soap ? Uri.UriSchemeHttp : Uri.UriSchemeHttps;
            return new UriBuilder(scheme, agentAddress, port).Uri;
        }

        /// <summary>
        /// Gets the localized message for a plug-in options failure.
        /// </summary>
        /// <param name="reason">The reason of the failure.</param>
        /// <returns>The message.</returns>
        public static string GetMessageByPluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType reason)
        {
            return new PluginOptionsBusinessException(reason, (Exception)null).Message;
        }
    }
}
