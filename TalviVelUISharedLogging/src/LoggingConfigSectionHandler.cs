using System.Configuration;
using System.Xml;
using TalviVel.UI.Shared.Utility;
using TalviVel.UI.Shared.Utility.Xml;

namespace TalviVel.UI.Shared.Logging
{
	/// <summary>
	/// Configuration class for the Logging section in the app (or web) .config file.
	/// </summary>
	public class LoggingConfigSectionHandler : IConfigurationSectionHandler
	{
		/// <summary>
		/// IConfigurationSectionHandler implementation.  Called when the Logging section is handled.
		/// </summary>
		public object Create(object parent, object configContext, XmlNode section)
		{
			// Process Attributes
			var enabled = bool.Parse(XmlHelper.GetAttributeValue(section, "enabled", "true"));
			var logPath = XmlHelper.GetAttributeValue(section, "logPath", string.Empty);
			var minLevel = EnumParser.Parse<LogLevel>(XmlHelper.GetAttributeValue(section, "minLevel", LogLevel.Info.ToString()), LogLevel.Info);
			var archiveEnabled = bool.Parse(XmlHelper.GetAttributeValue(section, "archiveEnabled", "true"));

			// build config
			return new LogSettings(enabled, logPath, minLevel, archiveEnabled);
		}
	}
}
