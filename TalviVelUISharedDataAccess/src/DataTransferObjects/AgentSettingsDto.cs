/*
 * Carries an agent's service priority, which is null when none is set.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class AgentSettingsDto
    {
        public byte? ServicePriority { get; set; }
    }
}
