using System;
using TalviVel.UI.Shared.Business.Common;


namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// Exception for feature-loading failures. The optional message is the single format argument
    /// for the reason's text.
    /// </summary>
    public class AgentFeaturesBusinessException : BusinessException<AgentFeaturesBusinessException.ReasonType>
    {
        #region Constructors & Destructors
        public AgentFeaturesBusinessException(ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException)
        {
            // Only this constructor keeps a message; the inner-exception-only constructor leaves
            // it null.
            this.message = message;
        }

        public AgentFeaturesBusinessException(ReasonType reasonType, Exception innerException)
            : base(reasonType, innerException)
        {
            // Do nothing.
        }

        public AgentFeaturesBusinessException(ReasonType reasonType, string message)
            : this(reasonType, message, null)
        {
            // Do nothing.
        }

        public AgentFeaturesBusinessException(ReasonType reasonType)
            : this(reasonType, (string)null, null)
        {
            // Do nothing.
        }
        #endregion

        #region Public Enumerations
        public enum ReasonType
        {
            EncryptionMethodsNotLoaded                 = 0,

            CompressionLevelsNotLoaded                 = 1,

            CannotLoadTheFeatureFromAgent              = 2,

            CannotLoadTheFeature                       = 3,

            /// <summary>
            /// While this is a much more specialized case than <see cref="CannotLoadTheFeatureFromAgent" />, 
            /// we include it here for clarity and to avoid confusion.
            /// </summary>
            LiveFeaturesNotSupportedFromAgent          = 4,

            /// <summary>
            /// While this is a much more specialized case than <see cref="CannotLoadTheFeatureFromAgent" />, 
            /// we include it here for clarity and to avoid confusion.
            /// </summary>
            FailedToLoadAgentLiveFeatures              = 5
        }
        #endregion

        #region Member variables

        private string message;

        #endregion
        #region Overridden methods
        protected override object[] GetMessageFormatObjects()
        {
            // Always returns one element, which may be null.
            return new object[] { message }; 
        }
        #endregion
    }
}
