/*
 * Groups a sequence of AbstractPreference items with a PreferenceLevel value in one settable
 * object.
 */
namespace TalviVel.UI.Shared.Business.Companies
{
  using System.Collections.Generic;
  using UI.Shared.Business.Preferences;

  public class PreferenceSettings
  {
    public IEnumerable<AbstractPreference> Preferences { get; set; }
    public PreferenceLevel Level { get; set; }
  }
}
