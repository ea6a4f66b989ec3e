/*
 * Names feature toggles. Each member's Description attribute holds its key, which is the member
 * name with "Feature." in front.
 */
using System.ComponentModel;

namespace TalviVel.UI.Shared.DataAccess.Toggle
{
    public enum ToggleType
    {
        [Description("Feature.UserNotification")]
        UserNotification,
        [Description("Feature.RansomwareDetection")]
        RansomwareDetection,
        [Description("Feature.VRABackupVerification")]
        VRABackupVerification
    }
}
