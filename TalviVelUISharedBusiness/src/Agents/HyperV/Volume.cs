/*
 * Models a Hyper-V volume: its id, owning Guid, friendly names, size and free space in bytes,
 * whether it is local, and its type. It is built either from separate values or from the SOAP
 * volume.
 */
namespace TalviVel.UI.Shared.Business.Agents.HyperV
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class Volume : BusinessObject
    {
        private TalviVel.Shared.AgentAPI.SOAP.Volume soapObject;

        #region Public Constructors

        public Volume()
        {
        }

        /// <summary>
        /// Stores the given list instance without copying it, so later changes to that list show in
        /// UserFriendlyNames.
        /// </summary>
        public Volume(string id, Guid ownerId, List<string> userFriendlyNames, ulong capacityInBytes, ulong availablespaceInBytes, bool isLocal, VolumeType type)
        {
            this.Id = id;
            this.OwnerId = ownerId;
            this.UserFriendlyNames = userFriendlyNames;
            this.CapacityInBytes = capacityInBytes;
            this.AvailableSpaceInBytes = availablespaceInBytes;
            this.IsLocal = isLocal;
            this.Type = type;
        }

        /// <summary>
        /// Copies userFriendlyNames into a new list, or uses an empty list when the SOAP field is
        /// null, so UserFriendlyNames is never null on this path. ownerId must be a valid Guid
        /// string or the Guid constructor throws. A type string that names no VolumeType member
        /// gives a VolumeType with a null value.
        /// </summary>
        public Volume(TalviVel.Shared.AgentAPI.SOAP.Volume volume)
        {
            if (volume == null)
            {
                throw new ArgumentNullException("volume");
            }

            this.soapObject = volume;
            this.Id = volume.volumeId;
            this.OwnerId = new Guid(volume.ownerId);
            this.UserFriendlyNames = (volume.userFriendlyNames != null) ? new List<string>(volume.userFriendlyNames) : new List<string>();
            this.CapacityInBytes = volume.capacityInBytes;
            this.AvailableSpaceInBytes = volume.availableSpaceInBytes;
            this.IsLocal = volume.isLocal;
            this.Type = new VolumeType(volume.Type);
        }

        #endregion
    
        #region Public Properties

        public string Id { get; private set; }
        
        public Guid OwnerId { get; private set; }

        public List<string> UserFriendlyNames { get; private set; }

        public ulong CapacityInBytes { get; private set; }

        public ulong AvailableSpaceInBytes { get; private set; }

        public bool IsLocal { get; private set; }

        public VolumeType Type { get; private set; }

        #endregion
    }
}
