namespace TalviVel.UI.Shared.Utility
{
 /// <summary>
 /// The granular restore application for Exchange, which ComBridge.GetGRAStatus asks about.
 /// </summary>
 public class GrtExchange : Base3PartyApp
 {
  protected override string path
  {
   get { return "GRTExchange.exe"; }
  }

  public override string Title { get { return "Granular Restore for Microsoft Exchange"; } }

  protected override string regKeys
  {
   get { return @"SOFTWARE\Wow6432Node\TalviVel\GRT\Exchange,SOFTWARE\TalviVel\GRT\Exchange"; }
  }
 }
}
