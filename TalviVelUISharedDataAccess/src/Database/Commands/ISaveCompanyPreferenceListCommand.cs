namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    using System;
    using System.Collections.Generic;
    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

    public interface ISaveCompanyPreferenceListCommand
    {
        void Execute(IEnumerable<PreferenceDto> companyPreferenceList, Guid companyId);
        void Execute(IEnumerable<PreferenceDto> companyPreferenceList, string preferenceLevel, Guid companyId);
    }
}
