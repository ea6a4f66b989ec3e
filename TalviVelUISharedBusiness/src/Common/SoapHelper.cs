namespace TalviVel.UI.Shared.Business.Common
{
  using System;
  using TalviVel.Shared.AgentAPI.SOAP;
  using TalviVel.Shared.Constants;

  /// <summary>
  /// Helpers for the name/value parameters and the paths of the agent's SOAP objects.
  /// </summary>
  internal static class SoapHelper
  {
    private const char PathSeparator = '\\';

    /// <summary>
    /// Sets or adds the parameter and returns the array that holds it.
    /// </summary>
    internal static Pair[] SetParameter(this Pair[] parameters, FieldNames name, string value)
    {
      PairList list = new PairList { entries = parameters };
      list[name.ToString()] = value;
      return list.entries;
    }

    /// <summary>
    /// A flag is sent as "true" or "false".
    /// </summary>
    internal static Pair[] SetParameter(this Pair[] parameters, FieldNames name, bool value)
    {
      return SetParameter(parameters, name, value.ToString().ToLowerInvariant());
    }

    /// <summary>
    /// False when the parameter is missing or not a boolean.
    /// </summary>
    internal static bool GetBoolParameter(this Pair[] parameters, FieldNames name)
    {
      bool value;
      return bool.TryParse(new PairList { entries = parameters }[name.ToString()], out value) && value;
    }

    internal static string AppendSeparatorIfNotExists(string path, string separator)
    {
      return path.EndsWith(separator, StringComparison.Ordinal) ? path : path + separator;
    }

    /// <summary>
    /// The text after the last backslash, a trailing backslash ignored: "a\b\c\" gives "c".
    /// </summary>
    internal static string GetLastSection(string path)
    {
      string trimmed = path.TrimEnd(PathSeparator);
      return trimmed.Substring(trimmed.LastIndexOf(PathSeparator) + 1);
    }
  }
}
