namespace TalviVel.UI.Shared.Utility.WinTrust
{
 /// <summary>
 /// The value WinVerifyTrust returns: zero when the file is signed and trusted, otherwise the
 /// failure code.
 /// </summary>
 public enum WinVerifyTrustResult : uint
 {
  Success = 0
 }
}
