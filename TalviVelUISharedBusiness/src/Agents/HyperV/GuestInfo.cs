/*
 * Holds a guest operating system's name and version, its availability, its primary network address
 * and its fully qualified host name as plain settable properties.
 */
namespace TalviVel.UI.Shared.Business.Agents.HyperV
{
    using System;

    [Serializable]
    public class GuestInfo : BusinessObject
    {
        #region Public Properties

        public string OperatingSystemName { get; set; }

        public string OperatingSystemVersion { get; set; }

        public VirtualMachineAvailability Availability { get; set; }

        public string PrimaryNetworkAddress { get; set; }

        public string FullyQualifiedHostName { get; set; }

        #endregion
    }
}
