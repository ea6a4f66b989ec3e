/*
 * Declares the P/Invoke import of WinVerifyTrust from wintrust.dll, which checks the signature
 * trust of a file.
 */
using System;
using System.Runtime.InteropServices;
using TalviVel.UI.Shared.Utility.WinTrust;

namespace TalviVel.UI.Shared.Utility
{
 public static class NativeMethods
 {
  /// <summary>
  /// The verdict comes only from the return value; SetLastError is false, so no last-error code is
  /// recorded.
  /// </summary>
  [DllImport("wintrust.dll", ExactSpelling = true, SetLastError = false, CharSet = CharSet.Unicode)]
  public static extern WinVerifyTrustResult WinVerifyTrust([In]IntPtr hwnd, [In,MarshalAs(UnmanagedType.LPStruct)] Guid pgActionID, [In] WinTrustData pWVTData);
 }
}
