/*
 * Wraps the shared VolumeType enum as an EnumeratedType, with ready instances for
 * ClusterSharedVolume and LocalVolume. Volume's SOAP constructor builds its type through the
 * string constructor.
 */
namespace TalviVel.UI.Shared.Business.Agents.HyperV
{
    using System;
    using TalviVel.Shared.Constants;

    [Serializable]
    public class VolumeType : EnumeratedType
    {
        #region Public Static Variables

        public static readonly VolumeType ClusterSharedVolume = new VolumeType(TalviVel.Shared.Constants.VolumeType.ClusterSharedVolume);

        public static readonly VolumeType LocalVolume = new VolumeType(TalviVel.Shared.Constants.VolumeType.LocalVolume);

        #endregion

        #region Public Constructors

        public VolumeType(TalviVel.Shared.Constants.VolumeType type)
            : base(type, type.ToString())
        {
        }

        #endregion

        #region Internal Constructors

        /// <summary>
        /// Keeps the raw string as given. When the string does not parse, the value part is null
        /// while the text is still stored.
        /// </summary>
        internal VolumeType(string value)
            : base(GetVolumeTypeFromString(value), value)
        {
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Only exact member names parse, because Enum.Parse is case-sensitive here; failures
        /// return null.
        /// </summary>
        private static object GetVolumeTypeFromString(string value)
        {
            try
            {
                return (TalviVel.Shared.Constants.VolumeType)Enum.Parse(typeof(TalviVel.Shared.Constants.VolumeType), value);
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}
