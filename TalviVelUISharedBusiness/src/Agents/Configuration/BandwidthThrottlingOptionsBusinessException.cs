namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    using System;
    using Common;

    /// <summary>Exceptions for <see cref="BandwidthThrottlingOptions" /></summary>
    public class BandwidthThrottlingOptionsBusinessException : BusinessException<BandwidthThrottlingOptionsBusinessException.ReasonType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BandwidthThrottlingOptionsBusinessException"/> class.
        /// </summary>
        /// <param name="reasonType">Type of the reason.</param>
        /// <param name="innerException">The inner exception.</param>
        public BandwidthThrottlingOptionsBusinessException(ReasonType reasonType, Exception innerException)
            : base(reasonType, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BandwidthThrottlingOptionsBusinessException"/> class.
        /// </summary>
        /// <param name="reasonType">Type of the reason.</param>
        public BandwidthThrottlingOptionsBusinessException(ReasonType reasonType)
            : this(reasonType, null)
        {
        }

        /// <summary>
        /// Gets the message format.
        /// </summary>
        protected override object[] GetMessageFormatObjects()
        {
            // Only the bit rate reasons supply format arguments: the minimum and the maximum in
            // megabits per second. Every other reason formats with null.
            switch (this.Reason)
            {
                case ReasonType.MaxBitRateInvalid:
                case ReasonType.MaxBitRateOutOfRange:
                    return new object[] { BandwidthThrottlingOptions.MIN_BIT_RATE, BandwidthThrottlingOptions.MAX_BIT_RATE };
                default:
                    return null;
            }
        }

        /// <summary>
        /// An enumeration of error codes for BandwidthThrottlingOptions
        /// </summary>
        public enum ReasonType
        {
            /// <summary>
            /// The start time was more than 24 hours.
            /// </summary>
            StartTimeMoreThan24Hours,

            /// <summary>
            /// The end time was more than 24 hours.
            /// </summary>
            EndTimeMoreThan24Hours,

            /// <summary>
            /// The max bit rate was out of range
            /// </summary>
            MaxBitRateOutOfRange,

            /// <summary>
            /// The max bit rate was invalid
            /// </summary>
            MaxBitRateInvalid,

            /// <summary>
            /// There were not days selected but throttling was enabled
            /// </summary>
            AtLeastOneDaySelectedWhenEnabled,
        }
    }
}
