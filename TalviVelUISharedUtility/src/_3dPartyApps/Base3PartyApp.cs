using System;
using System.IO;
using Microsoft.Win32;

namespace TalviVel.UI.Shared.Utility
{
 /// <summary>
 /// A third-party application found through the registry. A derived class names its registry keys
 /// and the page or file, relative to the application's location, that must exist for it to be
 /// available.
 /// </summary>
 public abstract class Base3PartyApp
 {
  protected abstract string path { get; }

  /// <summary>
  /// Registry paths under HKEY_LOCAL_MACHINE, separated by commas; the first that exists is used.
  /// </summary>
  protected abstract string regKeys { get; }

  public abstract string Title { get; }

  /// <summary>
  /// NotInstalled when none of the keys exists, UndefinedVersion when the key has no Version value,
  /// Available when the application's location holds <see cref="path"/>, else Unavailable. A
  /// failure to read the registry returns Unavailable with its message in errMsg.
  /// </summary>
  public ApplicationStatus Status(ref string errMsg)
  {
   try
   {
    foreach (string key in this.regKeys.Split(','))
    {
     using (RegistryKey appKey = Registry.LocalMachine.OpenSubKey(key.Trim()))
     {
      if (appKey == null)
      {
       continue;
      }

      if (string.IsNullOrEmpty(appKey.GetValue("Version") as string))
      {
       return ApplicationStatus.UndefinedVersion;
      }

      string location = Path.Combine(appKey.GetValue("Path") as string ?? string.Empty, this.path);
      return File.Exists(location) || Directory.Exists(location) ? ApplicationStatus.Available : ApplicationStatus.Unavailable;
     }
    }

    return ApplicationStatus.NotInstalled;
   }
   catch (Exception ex)
   {
    errMsg = ex.Message;
    return ApplicationStatus.Unavailable;
   }
  }
 }
}
