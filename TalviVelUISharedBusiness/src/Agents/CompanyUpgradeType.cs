/*
 * Company upgrade modes; Unassigned is zero, so unset values read as Unassigned.
 */
namespace TalviVel.UI.Shared.Business.Agents
{
    public enum CompanyUpgradeType
    {
        Unassigned = 0,
        Auto,
        Immediate
    }
}
