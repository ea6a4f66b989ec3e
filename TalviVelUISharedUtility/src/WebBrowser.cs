using Microsoft.Win32;

namespace TalviVel.UI.Shared.Utility
{
 /// <summary>
 /// Finds the program the system opens web pages with.
 /// </summary>
 public static class WebBrowser
 {
  /// <summary>
  /// Returns the path of the program registered to open http links, read from its open command
  /// (the first quoted part, else the text up to the first space).
  /// </summary>
  public static string getDefaultWebBrowser()
  {
   using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"http\shell\open\command"))
   {
    string command = key == null ? null : key.GetValue(null) as string;
    if (string.IsNullOrEmpty(command))
    {
     return "iexplore.exe";
    }

    command = command.Trim();
    if (command.StartsWith("\""))
    {
     return command.Substring(1, command.IndexOf('"', 1) - 1);
    }

    int space = command.IndexOf(' ');
    return space < 0 ? command : command.Substring(0, space);
   }
  }
 }
}
