/*
 * Wraps the shared OperatingSystemType constants in an EnumeratedType, with one static instance
 * per constant, and groups them into families. The string constructor parses a name into a
 * constant and falls back to Unknown when parsing fails. GetOsSuperType sorts constants into
 * Windows, Unix, NetWare or Unknown. IsPreVistaWindows checks a fixed list of five older Windows
 * types, and IsPostVistaWindows builds on both: it accepts a Windows-family type that is neither
 * pre-Vista nor Vista. The overloads taking a shared constant, and the instance forms, all pass
 * through to the static methods taking an OperatingSystemType.
 */
using System;
using System.Linq;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.Business.Agents
{
  using Shared = TalviVel.Shared;

  [Serializable()]
  public class OperatingSystemType : EnumeratedType
  {
    /// <summary>
    /// Each instance pairs a shared constant with that constant's name as its text.
    /// </summary>
    public static readonly OperatingSystemType NetWare = new OperatingSystemType(Shared.Constants.OperatingSystemType.NetWare);
    public static readonly OperatingSystemType AIX = new OperatingSystemType(Shared.Constants.OperatingSystemType.AIX);
    public static readonly OperatingSystemType HPUX = new OperatingSystemType(Shared.Constants.OperatingSystemType.HPUX);
    public static readonly OperatingSystemType Solaris = new OperatingSystemType(Shared.Constants.OperatingSystemType.Solaris);
    public static readonly OperatingSystemType Linux = new OperatingSystemType(Shared.Constants.OperatingSystemType.Linux);
    public static readonly OperatingSystemType MacOSX = new OperatingSystemType(Shared.Constants.OperatingSystemType.MacOSX);
    public static readonly OperatingSystemType FreeBSD = new OperatingSystemType(Shared.Constants.OperatingSystemType.FreeBSD);
    public static readonly OperatingSystemType OpenBSD = new OperatingSystemType(Shared.Constants.OperatingSystemType.OpenBSD);
    public static readonly OperatingSystemType Windows9x = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows9x);
    public static readonly OperatingSystemType WindowsNT = new OperatingSystemType(Shared.Constants.OperatingSystemType.WindowsNT);
    public static readonly OperatingSystemType Windows2000 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows2000);
    public static readonly OperatingSystemType WindowsXP = new OperatingSystemType(Shared.Constants.OperatingSystemType.WindowsXP);
    public static readonly OperatingSystemType Windows2003 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows2003);
    public static readonly OperatingSystemType WindowsVista = new OperatingSystemType(Shared.Constants.OperatingSystemType.WindowsVista);
    public static readonly OperatingSystemType Windows2008 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows2008);
    public static readonly OperatingSystemType ISeries = new OperatingSystemType(Shared.Constants.OperatingSystemType.ISeries);
    public static readonly OperatingSystemType Windows7 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows7);
    public static readonly OperatingSystemType Windows2008R2 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows2008R2);
    public static readonly OperatingSystemType Windows8 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows8);
    public static readonly OperatingSystemType Windows8_1 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows8_1);
    public static readonly OperatingSystemType Windows2012 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows2012);
    public static readonly OperatingSystemType Windows2012R2 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows2012R2);
    public static readonly OperatingSystemType Windows10 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows10);
    public static readonly OperatingSystemType Windows2016 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows2016);
    public static readonly OperatingSystemType Windows2019 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows2019);
    public static readonly OperatingSystemType Windows2022 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows2022);
    public static readonly OperatingSystemType Windows11 = new OperatingSystemType(Shared.Constants.OperatingSystemType.Windows11);
    public static readonly OperatingSystemType Unknown = new OperatingSystemType(Shared.Constants.OperatingSystemType.Unknown);

    private OperatingSystemType(Shared.Constants.OperatingSystemType operatingSystemType) : base(operatingSystemType, operatingSystemType.ToString()) { }

    /// <summary>
    /// The original string is kept as the text even when parsing falls back. For example, "BeOS"
    /// becomes the Unknown constant but still carries "BeOS".
    /// </summary>
    internal OperatingSystemType(string value) : base(GetFromString(value), value) { }

    /// <summary>
    /// Derives the enumClass & enumValue from a given string value
    /// </summary>
    /// <param name="value">this accepts any value of Constants.OperatingSystemType to return the
    /// equivalent value of this enumType class derived from it.</param>
    /// <returns>the equivalent value from Constants.OperatingSystemType to be used as the BaseClasses
    /// that enumClass enumValue instance pair.</returns>
    private static Object GetFromString(string value)
    {
      Shared.Constants.OperatingSystemType ostype;
      try
      {
        // The parse is case-sensitive. Like any Enum.Parse, it also accepts numeric strings,
        // including numbers that match no named constant.
        ostype = (Shared.Constants.OperatingSystemType)Enum.Parse(typeof(Shared.Constants.OperatingSystemType), value);
      }
      catch (Exception)
      {
        // Any exception, including the ones thrown for null, empty or unmatched input, maps to
        // Unknown instead of propagating.
        ostype = Shared.Constants.OperatingSystemType.Unknown;
      }
      return ostype;
    }
    /// <summary>
    /// Uses Enumerable.Contains, which compares with default equality. With no arguments the result
    /// is false.
    /// </summary>
    public bool In(params OperatingSystemType[] systemTypes)
    {
      return systemTypes.Contains(this);
    }

    /// <summary>
    /// This method is used to return the SuperType for a given operating system type value returned from the BAMS API.
    /// </summary>
    /// <param name="osType">operating system type value passed that external classes and methods will use.</param>
    /// <returns></returns>
    public static SystemInfo.SuperType GetOsSuperType(TalviVel.Shared.Constants.OperatingSystemType osType)
    {
      // Vista counts as Windows here. ISeries, Unknown and any value not listed fall through to
      // UNKNOWN.
      switch (osType)
      {
        case Shared.Constants.OperatingSystemType.Windows9x:
        case Shared.Constants.OperatingSystemType.WindowsNT:
        case Shared.Constants.OperatingSystemType.Windows2000:
        case Shared.Constants.OperatingSystemType.Windows2003:
        case Shared.Constants.OperatingSystemType.Windows2008:
        case Shared.Constants.OperatingSystemType.WindowsXP:
        case Shared.Constants.OperatingSystemType.WindowsVista:
        case Shared.Constants.OperatingSystemType.Windows7:
        case Shared.Constants.OperatingSystemType.Windows2008R2:
        case Shared.Constants.OperatingSystemType.Windows8:
        case Shared.Constants.OperatingSystemType.Windows8_1:
        case Shared.Constants.OperatingSystemType.Windows2012:
        case Shared.Constants.OperatingSystemType.Windows2012R2:
        case Shared.Constants.OperatingSystemType.Windows10:
        case Shared.Constants.OperatingSystemType.Windows2016:
        case Shared.Constants.OperatingSystemType.Windows2019:
        case Shared.Constants.OperatingSystemType.Windows2022:
        case Shared.Constants.OperatingSystemType.Windows11:
          return SystemInfo.SuperType.WINDOWS;

        case Shared.Constants.OperatingSystemType.Linux:
        case Shared.Constants.OperatingSystemType.MacOSX:
        case Shared.Constants.OperatingSystemType.AIX:
        case Shared.Constants.OperatingSystemType.HPUX:
        case Shared.Constants.OperatingSystemType.Solaris:
        case Shared.Constants.OperatingSystemType.FreeBSD:
        case Shared.Constants.OperatingSystemType.OpenBSD:
          return SystemInfo.SuperType.UNIX;

        case Shared.Constants.OperatingSystemType.NetWare:
          return SystemInfo.SuperType.NETWARE;

        default:
          return SystemInfo.SuperType.UNKNOWN;
      }
    }

    public static SystemInfo.SuperType GetOsSuperType(OperatingSystemType osType)
    {
      // Unboxes the wrapped EnumerationValue as a shared constant so the switch above does the
      // classification.
      return GetOsSuperType((Shared.Constants.OperatingSystemType)osType.EnumerationValue);
    }

    /// <summary>
    /// returns true only if the given type is any windows operating system before vista, returns
    /// false otherwise or if type cannot be recognized.
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool IsPreVistaWindows(OperatingSystemType type)
    {
      // Only NT, 9x, 2000, 2003 and XP return true. Vista, ISeries, Unknown and all non-Windows
      // types return false.
      if (type.Equals(WindowsNT))
        return true;
      if (type.Equals(Windows9x))
        return true;
      if (type.Equals(Windows2000))
        return true;
      if (type.Equals(Windows2003))
        return true;
      if (type.Equals(WindowsXP))
        return true;
      return false;
    }
    
    /// <summary>
    /// The Off-Host feature is only available on Windows Vista and above.  
    /// Therefore, the UI should not let users(partners) set up Off-Host on pre-Vista OS agents.
    /// </summary>
    #region " Operating System Pre-Vista Windows method(s) "
    public static bool IsPreVistaWindows(Shared.Constants.OperatingSystemType osType)
    {
      // Wraps the constant in a new instance, so the comparisons against the static fields rely on
      // the base class's Equals rather than on reference identity.
      return IsPreVistaWindows(new OperatingSystemType(osType));
    }

    internal bool IsPreVistaWindows()
    {
      return IsPreVistaWindows(this);
    }
    #endregion

    /// <summary>
    /// Three checks in order. Windows7 is in the Windows family, is not pre-Vista and is not Vista,
    /// so it gives true. WindowsXP fails at the pre-Vista check. Linux fails at the first check,
    /// and so does Unknown.
    /// </summary>
    public static bool IsPostVistaWindows(OperatingSystemType type)
    {
      // Only consider windows OS which is post Vista
      if (OperatingSystemType.GetOsSuperType(type) != SystemInfo.SuperType.WINDOWS)
        return false;


      if (IsPreVistaWindows(type))
        return false;

      // Vista is Windows but in neither list, so it needs this explicit exclusion.
      if (type.Equals(WindowsVista))
        return false;

      return true;
    }

    #region " Operating System Post-Vista Windows method(s) "
    public static bool IsPostVistaWindows(Shared.Constants.OperatingSystemType osType)
    {
      return IsPostVistaWindows(new OperatingSystemType(osType));
    }
    /// <summary>
    /// The instance form passes this object to the static check.
    /// </summary>
    public bool IsPostVistaWindows()
    {
      return IsPostVistaWindows(this);
    }
    #endregion
  }
}
