/*
 * Looks up a feature toggle row by the description text of a ToggleType value. It returns the pair
 * (IsEnabled, DefaultState), with each item true only when the stored value is true.
 */
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Toggle;
using IDataContextAccess = TalviVel.UI.Shared.DataAccess.Linq.IDataContextAccess;

namespace TalviVel.UI.Shared.DataAccess.Helpers
{
    public static class ToggleHelper
    {
        public static (bool, bool) GetToggle(IDataContextAccess dataContextAccess, ToggleType toggleType)
        {
            string toggleName = toggleType.GetDescription();
            // SingleOrDefault throws if two rows share the name. A missing row gives (false,
            // false).
            var toggle = dataContextAccess.GetTable<Linq.Toggle>().Where(t => t.ToggleName == toggleName)
                .SingleOrDefault();
            return (toggle?.IsEnabled == true, toggle?.DefaultState == true);
        }
    }
}
