/*
 * Cluster errors carry a reason code, an optional message and an optional inner exception. The
 * message is handed to the base class as the only format object.
 */
using System;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Agents.Cluster
{
    public class ClusterBusinessException : BusinessException<ClusterBusinessException.ReasonType>
    {
        private string message;

        public ClusterBusinessException(ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException)
        {
            this.message = message;
        }

        /// <summary>
        /// This overload passes the inner exception straight to the base and leaves the message
        /// null. The other shorter overloads go through the three-argument constructor.
        /// </summary>
        public ClusterBusinessException(ReasonType reasonType, Exception innerException) : base(reasonType, innerException) { }
        public ClusterBusinessException(ReasonType reasonType, string message) : this(reasonType, message, null) { }
        public ClusterBusinessException(ReasonType reasonType) : this(reasonType, null, null) { }

        /// <summary>
        /// Gives back a one-element array whose item is null when no message was given.
        /// </summary>
        protected override object[] GetMessageFormatObjects()
        {
            return new object[] { this.message };
        }

        public enum ReasonType
        {
            LoadVirtualServersFailed,

            RegisterVirtualServerFailed,

            AddNewVirtualServerAgentToDatabaseFailed,

            AssignVirtualServerAgentToUsersFailed,
        }
    }
}
