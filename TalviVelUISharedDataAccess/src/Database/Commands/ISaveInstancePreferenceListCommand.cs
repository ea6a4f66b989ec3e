namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System.Collections.Generic;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

    public interface ISaveInstancePreferenceListCommand
    {
        void Execute(List<PreferenceDto> instancePreferenceList);
        void Execute(IEnumerable<PreferenceDto> instancePreferenceList, string preferenceLevel);
    }
}
