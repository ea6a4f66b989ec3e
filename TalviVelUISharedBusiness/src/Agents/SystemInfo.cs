#region using directives
using System;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Logging;

using AgentManagementMode = TalviVel.Shared.Constants.AgentManagementModes;
#endregion

namespace TalviVel.UI.Shared.Business.Agents
{
  /// <summary>
  /// Agent host details copied once from the SOAP SystemInfo at construction. All members are
  /// read-only afterwards.
  /// </summary>
  [System.Serializable]
  public class SystemInfo : BusinessObject
  {
    #region enums
    /// <remarks>
    /// The agentManagementMode from BAMS is closer to (normal && !desktopRestricted)
    /// DesktopRestricted hides advanced settings from the user... this is a dangerous user.
    /// This is a UI-only interpretation of the combined agentManagementMode element
    /// combined with the userRestricted element - See private method
    ///   getOperatingMode(agentManagementMode, userRestricted)
    ///
    /// It might have been nice for this knowledge of two settings to sequestered in
    /// the agent CGI rather than Desktop. As it is, the CGI treats agentManagementMode,
    /// independent from the UserRestricted element, while the UI has to combine
    /// the the two to determine its version of OperatingMode as Normal or DesktopRestricted.
    /// </remarks>
    #endregion

    public enum OperatingMode
    {
      /// The Desktop UI
      DesktopRestricted, // Normal agentOperatingMode but restrict advanced features

      /// Agent-Installed of Desktop UI
      Normal,

      /// No agent installed on remote machine to target its branded UI
      ReadOnly,

      /// An agent whose jobs back up datasets only
      DatasetOnly
    }

    public enum SuperType
    {
      WINDOWS,
      UNIX,
      NETWARE,
      UNKNOWN
    }

    #region Fields
    private OperatingMode operatingMode;

    private OperatingSystemType osType;
    private SystemInfo.SuperType osSuperType;
    private string systemName;
    private AgentType agentType;
    private Uri applianceManagementConsoleURL;

    /// ??? - crufty accessors only for temporary backward compatability with desktop.
    private string osVersion;
    private short osMajorVersion;
    private short agentMajorVersion;
    private short agentMinorVersion;

    #endregion

    #region Accessors
    /// Operating System Type
    public OperatingSystemType OSType
    {
      get { return osType; }
    }

    /// Operating System Version
    public string OSVersion
    {
      get { return osVersion; } // ??? - Deprecated - use osMajorVersion
    }

    public short OSMajorVersion
    {
      get { return osMajorVersion; }
    }

    public short AgentMajorVersion
    {
      get { return agentMajorVersion; }
    }

    public short AgentMinorVersion
    {
      get { return agentMinorVersion; }
    }

    /// <summary>
    /// The operatingMode of the UserInterface reflects
    /// both Agent Management Mode and User Restricted
    /// </summary>
    public OperatingMode AgentOperatingMode
    {
      get { return operatingMode; }
    }

    public SuperType OsSuperType
    {
      get { return osSuperType; }
    }

    public string SystemName
    {
      get { return systemName; }
    }

    public AgentType AgentType
    {
      get { return agentType; }
    }

    /// <summary>
    /// URL of the Management Console
    /// Only set if the agent has an Appliance Management Console URL configured.
    /// </summary>
    public Uri ApplianceManagementConsoleURL
    {
      get { return applianceManagementConsoleURL; }
    }

    #endregion

    #region Methods
    /// <summary>
    /// Each agent reports what mode manages the UI... this is a legacy of the
    /// days when the Desktop UI managed traditional Agent and pseudo-agent installs
    /// as well as "Agent-less UI" for managing computers against remote Agents.  This also
    /// works for remote mode of an agent. The desktop is a remote proxy user interface.
    ///
    /// No explicit method is needed in 11.0 of UI-Shared to determine the relevant
    /// UI-Brand. UI-Brands are set in front-going code as a result of combining the
    /// agentOperatingMode and the userRestricted elements... which the UI-Shared
    /// is only interested in one coallated AgentOperatingMode enumType and
    /// UserRestriced flags.
    /// </summary>
    /// <param name="agentManagementMode"></param>
    /// <returns></returns>
    internal static OperatingMode DetermineOperatingMode(AgentManagementModes agentManagementMode)
    {
      OperatingMode tmpOperatingMode;

      // Any management mode other than these three throws NotSupportedException, which makes
      // SystemInfo construction fail for that agent.
      switch (agentManagementMode)
      {
        case AgentManagementModes.RestrictedNormal:
          // Normal or Restricted is an inaccurate UI only assessment
          tmpOperatingMode = OperatingMode.DesktopRestricted;
          break;

        case AgentManagementModes.Normal:
          // Normal or Restricted is an inaccurate UI only assessment
          tmpOperatingMode = OperatingMode.Normal;
          break;

        case AgentManagementModes.ReadOnly:
          tmpOperatingMode = OperatingMode.ReadOnly;
          break;

        default:
          throw new System.NotSupportedException("Unsupported OperatingMode " + agentManagementMode.ToString());
      }

      return tmpOperatingMode;
    }

    /// <summary>
    /// Workaround to side step request of SOAPAdapter to support SoapVersion upgrades within
    /// minor releases
    /// </summary>
    /// <returns></returns>
    public bool VersionEqualTo(int major, int minor)
    {
      return (AgentMajorVersion == major && AgentMinorVersion == minor);
    }

    /// <summary>
    /// Workaround to side step request of SOAPAdapter to support SoapVersion upgrades within
    /// minor releases
    ///
    /// Added because SOAPAdapter doesn't support non-backward compatible upgrades...
    /// without failing long 5.8 only targeted relased.
    ///
    /// Modified to support method parameters in the event we have
    /// more criteria down the road.
    ///
    /// Future criteria could be based on product features, product-set, product-brand,
    /// etc.  Could also be extrapolated to compare against nine upgrade/downgrade versions.
    /// This method only compares Minor/Major version which was the only test required
    /// at the time of creation.
    /// </summary>
    public bool VersionEarlierThan(int major, int minor)
    {
      // Returns true only when the agent's version is strictly lower. For example, an agent at 5.7
      // gives true for (5,8) and false for (5,7) and (4,9).
      if (VersionEqualTo(major, minor))
        return false;

      // The major numbers decide first. The minor numbers are compared only when the majors are
      // equal.
      if (major < AgentMajorVersion)
        return false;

      if (major > AgentMajorVersion)
        return true;

      if (minor > AgentMinorVersion)
        return true;

      return false;
    }

    #endregion

    /// <summary>
    /// Throws on a null SOAP object. The remaining fields are copied without any checks.
    /// </summary>
    internal SystemInfo(TalviVel.Shared.AgentAPI.SOAP.SystemInfo systemInfo)
    {
      if (systemInfo == null)
      {
        throw new ArgumentNullException("systemInfo");
      }

      // Copy over data from the SOAP object to the BusinessObject.
      osMajorVersion = systemInfo.osMajorVersion;
      osType = new OperatingSystemType(systemInfo.osType);
      osVersion = systemInfo.osVersion;
      operatingMode = DetermineOperatingMode(systemInfo.OperatingMode);
      // The super type comes from the raw SOAP OSType. osType is parsed from the osType string
      // instead, so the two can disagree if the sources differ.
      osSuperType = OperatingSystemType.GetOsSuperType(systemInfo.OSType);
      systemName = systemInfo.systemName;
      agentType = new AgentType(systemInfo.type);
      agentMajorVersion = systemInfo.agentMajorVersion;
      agentMinorVersion = systemInfo.agentMinorVersion;

      /// Only instantiate as possible from URL
      string applianceManagementConsoleURLAsString = systemInfo.ApplianceManagementConsoleURL;
      // A null or empty URL leaves the field null and logs nothing. Only a non-empty value that
      // does not parse is logged.
      if (!String.IsNullOrEmpty(applianceManagementConsoleURLAsString))
      {
        if (!Uri.TryCreate(applianceManagementConsoleURLAsString, UriKind.Absolute,
          out applianceManagementConsoleURL))
        {
          // TryCreate already writes null to the out field on failure. The value is set again here
          // explicitly.
          this.applianceManagementConsoleURL = null;

          LogManager.Logger.Error(
              "Failed to create valid ManagementConsoleUrl URI using value: {0}",
              applianceManagementConsoleURLAsString);
        }
      }
    }
  }
}
