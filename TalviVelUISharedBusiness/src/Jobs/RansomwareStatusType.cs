using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.Business.Jobs
{
    [System.Serializable]
    public class RansomwareStatusType : EnumeratedType
    {
        public static readonly RansomwareStatusType RansomwareDetected = new RansomwareStatusType(RansomwareStatus.RANSOMWARE_DETECTED);

        public static readonly RansomwareStatusType RansomwareNotDetected = new RansomwareStatusType(RansomwareStatus.RANSOMWARE_NOT_DETECTED);

        public static readonly RansomwareStatusType RansomwareDetectionDisabled = new RansomwareStatusType(RansomwareStatus.RANSOMWARE_DETECTION_DISABLED);

        public static readonly RansomwareStatusType RansomwareDetectionError = new RansomwareStatusType(RansomwareStatus.RANSOMWARE_DETECTION_ERROR);

        public static readonly RansomwareStatusType RansomwareDetectionNotRun = new RansomwareStatusType(RansomwareStatus.RANSOMWARE_DETECTION_NOT_RUN);

        public static readonly RansomwareStatusType Undefined = new RansomwareStatusType(RansomwareStatus.UNDEFINED);


        public RansomwareStatusType(RansomwareStatus ransomwareStatus)
            : base(ransomwareStatus, ransomwareStatus.ToString())
        {
        }

        /// <summary>
        /// The stored value and its text are derived separately but by the same IsDefined test, so
        /// an unknown string yields UNDEFINED for both, and a warning is logged once.
        /// </summary>
        public RansomwareStatusType(string value)
            : base(GetRansomwareStatusTypeFromString(value), ValueOrUndefined(value))
        {            
        }

        /// <summary>
        /// Return the input value if it is an enum defined in <see cref="RansomwareStatus"/>. 
        /// This will be one of the following "RANSOMWARE_DETECTED, RANSOMWARE_NOT_DETECTED, RANSOMWARE_DETECTION_DISABLED, RANSOMWARE_DETECTION_ERROR, RANSOMWARE_DETECTION_NOT_RUN, UNDEFINED"
        /// If an in parameter is not in the above list return "UNDEFINED"
        /// </summary>
        /// <param name="value">RansomwareStatus value sent from BAMS.</param>
        /// <returns>RansomwareStatus value if it exists as an EnumDefined value in RansomwareStatus, or "UNDEFINED"</returns>
        private static string ValueOrUndefined(string value)
        {
            // Enum.IsDefined is case-sensitive and throws on null, so a differently cased name is
            // mapped to UNDEFINED here.
            if (System.Enum.IsDefined(typeof(RansomwareStatus), value))
            {
                return value;
            }
            else
            {
                return RansomwareStatus.UNDEFINED.ToString();
            }
        }

        /// <summary>
        /// The cast holds because both constructors pass a RansomwareStatus value to the base.
        /// </summary>
        internal RansomwareStatus RansomwareStatus
        {
            get { return (RansomwareStatus)EnumerationValue; }
        }

        /// <summary>
        /// Get the RansomwareStatus value from string input.  If the string is an EnumDefined value of RansomwareStatus, it's returned from here as a RansomwareStatus type.
        /// If not, the system doesn't expect the value it's received from BAMS and a warning is created and sets a default RansomwareStatus value of <see cref="RansomwareStatus.UNDEFINED"/> is returned.
        /// </summary>
        /// <param name="value">RansomwareStatus value sent from the Vault.</param>
        /// <returns>RansomwareStatus EnumDefined value or RansomwareStatus.UNDEFINED (if input value is unknown/unexpected).</returns>
        private static object GetRansomwareStatusTypeFromString(string value)
        {
            System.Type enumType = typeof(RansomwareStatus);

            if (System.Enum.IsDefined(enumType, value))
            {
                // Only reached for names IsDefined already matched exactly, so the ignore-case
                // flag never changes the result.
                return (RansomwareStatus)System.Enum.Parse(enumType, value, true);
            }
            else
            {
                // Unknown values are logged and downgraded instead of thrown, so a new status sent
                // by the vault does not break report loading.
                LogManager.Logger.Warning(string.Format("Unexpected/unknown ransomwareStatus type: {0}. Defaulting to UNDEFINED.", value));
                return RansomwareStatus.UNDEFINED;
            }
        }
    }
}
