/*
 * Operator prompt option kinds, -1 to 3. An unset value is PARANOID_PROMPT (0).
 */
namespace TalviVel.UI.Shared.Business.Processes
{
    public enum OperatorActionOptionType
    {
        UNDEFINED = -1,
        PARANOID_PROMPT = 0,
        PASSWORD_BOX = 1,
        EDIT_BOX = 2,
        DEFERRABLE = 3,
    }
}
