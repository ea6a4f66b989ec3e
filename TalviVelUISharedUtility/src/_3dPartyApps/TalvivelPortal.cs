/*
 * Describes the portal as a third-party app: a path name, an empty title, and two comma-separated
 * registry key paths, the Wow6432Node one first.
 */
namespace TalviVel.UI.Shared.Utility._3dPartyApps
{
 public class TalvivelPortal : Base3PartyApp
 {
  protected override string path
  {
   get
   {
    return "PortalLoginPage";
   }
  }

  public override string Title { get { return string.Empty; } }
  protected override string regKeys
  {
   get
   {
    return @"SOFTWARE\Wow6432Node\TalviVel\InfoStage\Portal,SOFTWARE\TalviVel\InfoStage\Portal";
   }
  }
 }
}
