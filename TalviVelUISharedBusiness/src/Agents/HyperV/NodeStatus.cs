/*
 * Wraps the shared NodeStatus enum as an EnumeratedType, with ready instances for Down (offline)
 * and Up (online).
 */
namespace TalviVel.UI.Shared.Business.Agents.HyperV
{
    using System;
    using TalviVel.Shared.Constants;

    [Serializable]
    public class NodeStatus : EnumeratedType
    {
        #region Public Static Variables

        public static readonly NodeStatus offline = new NodeStatus(TalviVel.Shared.Constants.NodeStatus.Down);

        public static readonly NodeStatus online = new NodeStatus(TalviVel.Shared.Constants.NodeStatus.Up);

        #endregion

        #region Public Constructors

        public NodeStatus(TalviVel.Shared.Constants.NodeStatus status)
            : base(status, status.ToString())
        {
        }

        #endregion

        #region Internal Constructors

        internal NodeStatus(string value)
            : base(GetNodeStatusFromString(value), value)
        {
        }

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Enum.Parse here is case-sensitive and throws on null, empty or unknown names. The catch
        /// turns all of those into a null value, while the string constructor keeps the raw text;
        /// for example, "Up" parses and "up" gives null.
        /// </summary>
        private static object GetNodeStatusFromString(string value)
        {
            try
            {
                return (TalviVel.Shared.Constants.NodeStatus)Enum.Parse(typeof(TalviVel.Shared.Constants.NodeStatus), value);
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}
