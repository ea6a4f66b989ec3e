using System;
using System.Runtime.InteropServices;

namespace TalviVel.UI.Shared.Utility.WinTrust
{
 /// <summary>
 /// The WINTRUST_FILE_INFO structure: names the file whose signature WinVerifyTrust checks. The
 /// path is held in unmanaged memory until Dispose.
 /// </summary>
 [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
 public class WinTrustFileInfo : IDisposable
 {
  private uint structSize = (uint)Marshal.SizeOf(typeof(WinTrustFileInfo));
  private IntPtr filePath;
  private IntPtr file = IntPtr.Zero;
  private IntPtr knownSubject = IntPtr.Zero;

  public WinTrustFileInfo(string filePath)
  {
   this.filePath = Marshal.StringToCoTaskMemUni(filePath);
  }

  public void Dispose()
  {
   if (this.filePath != IntPtr.Zero)
   {
    Marshal.FreeCoTaskMem(this.filePath);
    this.filePath = IntPtr.Zero;
   }
  }
 }
}
