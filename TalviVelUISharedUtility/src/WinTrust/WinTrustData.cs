using System;
using System.Runtime.InteropServices;

namespace TalviVel.UI.Shared.Utility.WinTrust
{
 /// <summary>
 /// The WINTRUST_DATA structure for a file check with no user interface and no revocation check.
 /// A copy of the file info is held in unmanaged memory until Dispose.
 /// </summary>
 [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
 public class WinTrustData : IDisposable
 {
  private const uint WTD_UI_NONE = 2;
  private const uint WTD_REVOKE_NONE = 0;
  private const uint WTD_CHOICE_FILE = 1;
  private const uint WTD_STATEACTION_IGNORE = 0;

  private uint structSize = (uint)Marshal.SizeOf(typeof(WinTrustData));
  private IntPtr policyCallbackData = IntPtr.Zero;
  private IntPtr sipClientData = IntPtr.Zero;
  private uint uiChoice = WTD_UI_NONE;
  private uint revocationChecks = WTD_REVOKE_NONE;
  private uint unionChoice = WTD_CHOICE_FILE;
  private IntPtr fileInfo;
  private uint stateAction = WTD_STATEACTION_IGNORE;
  private IntPtr stateData = IntPtr.Zero;
  private string urlReference = null;
  private uint provFlags = 0;
  private uint uiContext = 0;

  public WinTrustData(WinTrustFileInfo fileInfo)
  {
   this.fileInfo = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(WinTrustFileInfo)));
   Marshal.StructureToPtr(fileInfo, this.fileInfo, false);
  }

  public void Dispose()
  {
   if (this.fileInfo != IntPtr.Zero)
   {
    Marshal.FreeCoTaskMem(this.fileInfo);
    this.fileInfo = IntPtr.Zero;
   }
  }
 }
}
