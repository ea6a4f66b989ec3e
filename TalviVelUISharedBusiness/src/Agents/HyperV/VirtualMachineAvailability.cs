/*
 * Wraps the shared VirtualMachineState enum as an EnumeratedType, with ready instances for the
 * Offline, Online and Unknown states. GuestInfo uses it for a guest's availability.
 */
namespace TalviVel.UI.Shared.Business.Agents.HyperV
{
    using System;
    using TalviVel.Shared.Constants;

    [Serializable]
    public class VirtualMachineAvailability : EnumeratedType
    {
        #region Public Static Variables

        public static readonly VirtualMachineAvailability offline = new VirtualMachineAvailability(VirtualMachineState.Offline);

        public static readonly VirtualMachineAvailability online = new VirtualMachineAvailability(VirtualMachineState.Online);

        public static readonly VirtualMachineAvailability unknown = new VirtualMachineAvailability(VirtualMachineState.Unknown);

        #endregion

        #region Public Constructors

        public VirtualMachineAvailability(VirtualMachineState status)
            : base(status, status.ToString())
        {
        }

        #endregion

        #region Internal Constructors

        internal VirtualMachineAvailability(string value)
            : base(GetVirtualMachineAvailabilityFromString(value), value)
        {
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Any parse failure, including null, empty or a name that matches no member, returns null
        /// instead of throwing, and the match is case-sensitive. Enum.Parse also accepts numeric
        /// text, so "7" yields state value 7 whether or not a member has that value.
        /// </summary>
        private static object GetVirtualMachineAvailabilityFromString(string value)
        {
            try
            {
                return (VirtualMachineState)Enum.Parse(typeof(VirtualMachineState), value);
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}
