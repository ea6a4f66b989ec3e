/*
 * Answers an operator can give to a process prompt. UNDEFINED is -1 and the rest run from OK = 0
 * to BRIEF = 21, so an unset value is OK, not UNDEFINED.
 */
namespace TalviVel.UI.Shared.Business.Processes
{
    public enum OperatorActionChoice
    {
        UNDEFINED = -1,
        OK = 0,
        CANCEL,
        YES,
        YES_TO_ALL,
        NO,
        NO_TO_ALL,
        IGNORE,
        EJECT,
        INIT,
        CONTINUE,
        REBOOT_NOW,
        REBOOT_LATER,
        TAPE,
        DISK,
        NETWORK,
        QUIT,
        NONE,
        FILE,
        DIRECTORY,
        SUMMARY,
        FULL,
        BRIEF
    }
}
