namespace TalviVel.UI.Shared.Utility
{
 /// <summary>
 /// Constants shared by the UI libraries.
 /// </summary>
 public static class GlobalConstants
 {
  /// <summary>
  /// The key under which exceptions keep their error code in Exception.Data.
  /// </summary>
  public const string ErrorCodeKey = "ErrorCode";

  /// <summary>
  /// The start of the subject name of the certificate that signs upgrade kits.
  /// </summary>
  public const string MileroSubjectName = "Milero";
 }
}
