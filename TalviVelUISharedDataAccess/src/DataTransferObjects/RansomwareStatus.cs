namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    /// <summary>
    /// Ransomware status of a job event, stored as RansomwareStatusId; the numbers are those of
    /// JobInfoDto.RansomwareStatus.
    /// </summary>
    public enum RansomwareStatus
    {
        UNDEFINED = 0,
        RANSOMWARE_DETECTED = 1,
        RANSOMWARE_NOT_DETECTED = 2,
        RANSOMWARE_DETECTION_DISABLED = 3,
        RANSOMWARE_DETECTION_ERROR = 4,
        RANSOMWARE_DETECTION_NOT_RUN = 5
    }
}
