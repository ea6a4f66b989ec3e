namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    using System;
    using System.Globalization;
    using TalviVel.Shared;
    using TalviVel.Shared.AgentAPI.SOAP;
    using TalviVel.UI.Shared.Business.Common;
    using TalviVel.UI.Shared.Business.Jobs.Schedule;

    /// <summary>Represents bandwidth throttling options</summary>
    [Serializable]
    public class BandwidthThrottlingOptions : BusinessObject, ISnapshotable
    {
        /// <summary>The soap object this maps to</summary>
        private BandwidthThrottlingSettings soapObject;

        /// <summary>Snapshots of changes</summary>
        private BandwidthThrottlingOptions snapshot;

        private DaysOfWeek daysOfWeek;
        private TimeSpan startTime;
        private TimeSpan endTime;
        private BitRate maxBitRate;
        private bool disabled;

        /// <summary>The minimum acceptable value for a BitRate (in MB/S)</summary>
        public const double MIN_BIT_RATE = 0.001;

        /// <summary>
        /// The maximum acceptable value for a BitRate, ie Int16.Max (in MB/S)
        /// We don't map to the InlineEditTextBox's max, because of the Unit
        /// </summary>
        public const double MAX_BIT_RATE = 32767.0;

        /// <summary>
        /// Initializes a new instance of the <see cref="BandwidthThrottlingOptions" /> class. 
        /// </summary>
        public BandwidthThrottlingOptions()
        { 
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BandwidthThrottlingOptions" /> class. 
        /// </summary>
        /// <param name="bandwidthThrottlingSettings">The soap object to map</param>
        internal BandwidthThrottlingOptions(BandwidthThrottlingSettings bandwidthThrottlingSettings)
        {
            if (bandwidthThrottlingSettings == null)
            {
                throw new ArgumentNullException("bandwidth");
            }

            this.soapObject = bandwidthThrottlingSettings;
            this.disabled = bandwidthThrottlingSettings.disabled;
            this.daysOfWeek = new DaysOfWeek(bandwidthThrottlingSettings.daysOfWeek);

            // A negative bandwidth is rejected before the cast to ulong, which would otherwise
            // wrap it to a huge value. The value is in kilobits per second.
            if (bandwidthThrottlingSettings.maxBandwidth < 0)
            {
                throw new ArgumentOutOfRangeException("maxBandwidth");
            }

            this.maxBitRate = new BitRate((ulong)bandwidthThrottlingSettings.maxBandwidth, BitRate.Unit.KilobitsPerSecond);

            // A null start time is invalid, while an empty string means midnight.
            if (bandwidthThrottlingSettings.startTime == null)
            {
                throw new ArgumentException("bandwidthThrottlingSettings.startTime");
            }

            if (bandwidthThrottlingSettings.startTime == string.Empty)
            {
                this.startTime = TimeSpan.Zero;
            }
            else
            {
                // The agent sends "HH:mm". Appending ":00" adds the seconds, so "22:30" becomes
                // 22:30:00.
                this.startTime = TimeSpan.Parse(bandwidthThrottlingSettings.startTime + ":00");
            }

            // An empty end time also maps to midnight, while null is rejected.
            if (bandwidthThrottlingSettings.endTime == null)
            {
                throw new ArgumentException("bandwidthThrottlingSettings.endTime");
            }

            if (bandwidthThrottlingSettings.endTime == string.Empty)
            {
                this.endTime = TimeSpan.Zero;
            }
            else
            {
                this.endTime = TimeSpan.Parse(bandwidthThrottlingSettings.endTime + ":00");
            }
        }

        /// <summary>Copy constructor</summary>
        /// <param name="other">The object to copy</param>
        private BandwidthThrottlingOptions(BandwidthThrottlingOptions other)
        {
            // A new DaysOfWeek is created so the snapshot does not share the live instance.
            this.daysOfWeek = new DaysOfWeek(other.daysOfWeek);
            this.disabled = other.disabled;
            this.endTime = other.endTime;
            this.maxBitRate = other.maxBitRate;
            this.startTime = other.startTime;
        }

        /// <summary>Gets or sets the days of week</summary>
        public virtual DaysOfWeek DaysOfWeek
        {
            get
            {
                return this.daysOfWeek;
            }

            set
            {
                if (this.daysOfWeek != value)
                {
                    this.daysOfWeek = value;
                    this.NotifyPropertyChanged("DaysOfWeek");
                }
            }
        }

        /// <summary>Gets or sets the start time</summary>
        public TimeSpan StartTime 
        { 
            get
            {
                return this.startTime;
            }

            set
            {
                // Times from 00:00 up to just under 24:00 are accepted. Exactly 24 hours or more
                // throws.
                if (value.Ticks >= TimeSpan.TicksPerDay)
                {
                    throw new BandwidthThrottlingOptionsBusinessException(BandwidthThrottlingOptionsBusinessException.ReasonType.StartTimeMoreThan24Hours);
                }

                if (this.startTime != value)
                {
                    this.startTime = value;
                    this.NotifyPropertyChanged("StartTime");
                }
            }
        }

        /// <summary>Gets or sets the end time</summary>
        public TimeSpan EndTime 
        { 
            get
            {
                return this.endTime;
            }

            set
            {
                if (value.Ticks >= TimeSpan.TicksPerDay)
                {
                    throw new BandwidthThrottlingOptionsBusinessException(BandwidthThrottlingOptionsBusinessException.ReasonType.EndTimeMoreThan24Hours);
                }

                if (this.endTime != value)
                {
                    this.endTime = value;
                    this.NotifyPropertyChanged("EndTime");
                }
            }
        }

        /// <summary>Gets or sets a value indicating whether it's disabled</summary>
        public virtual bool Disabled
        { 
            get
            {
                return this.disabled;
            }

            set
            {
                if (this.disabled != value)
                {
                    this.disabled = value;
                    this.NotifyPropertyChanged("Disabled");
                }
            }
        }

        /// <summary>Gets or sets the max bit rate</summary>
        public virtual BitRate MaxBitRate
        {
            get
            {
                return this.maxBitRate;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("MaxBitRate");
                }

                // The range is checked in megabits per second, from 0.001 (1 kbps) to 32767. Null
                // is rejected first.
                if (value.ConvertToUnit(BitRate.Unit.MegabitsPerSecond) > MAX_BIT_RATE || 
                    value.ConvertToUnit(BitRate.Unit.MegabitsPerSecond) < MIN_BIT_RATE)
                {
                    throw new BandwidthThrottlingOptionsBusinessException(BandwidthThrottlingOptionsBusinessException.ReasonType.MaxBitRateOutOfRange);
                }

                if (this.maxBitRate != value)
                {
                    this.maxBitRate = value;
                    this.NotifyPropertyChanged("MaxBitRate");
                }
            }
        }

        /// <summary>Convert this to a soap object</summary>
        /// <returns>The soap object</returns>
        internal BandwidthThrottlingSettings ToSoapObject()
        {
            BandwidthThrottlingSettings result = this.soapObject != null ? Cloner.Clone(this.soapObject) : new BandwidthThrottlingSettings();

            result.daysOfWeek = this.daysOfWeek.ToSoapObject();
            result.disabled = this.disabled;
            // The TimeSpan is placed on day one of a DateTime so it can be formatted as 24-hour
            // "HH:mm". Seconds are dropped, so 22:30:45 is sent as "22:30".
            result.endTime = new DateTime(this.endTime.Ticks).ToString("HH:mm", CultureInfo.InvariantCulture);
            // The integer cast truncates fractional kilobits.
            result.maxBandwidth = (int)this.maxBitRate.ConvertToUnit(BitRate.Unit.KilobitsPerSecond);
            result.startTime = new DateTime(this.startTime.Ticks).ToString("HH:mm", CultureInfo.InvariantCulture);

            return result;
        }

        /// <summary>Does a quick check of the validity of the options</summary>
        /// <returns>True when valid</returns>
        public bool Validate()
        {
            // An empty DaysOfWeek string means no day is selected. This is checked only while
            // throttling is enabled. The method returns true or throws, and never returns false.
            if (!this.disabled && this.daysOfWeek.ToString() == string.Empty)
            {
                throw new BandwidthThrottlingOptionsBusinessException(BandwidthThrottlingOptionsBusinessException.ReasonType.AtLeastOneDaySelectedWhenEnabled);
            }

            return true;
        }

        #region ISnapshotable

        /// <summary>
        /// Take a snapshot of the object so that it can be reverted to later
        /// </summary>
        public void TakeSnapshot()
        {
            this.snapshot = new BandwidthThrottlingOptions(this);
        }

        /// <summary>
        /// Remove the current snapshot
        /// </summary>
        public void ClearSnapshot()
        {
            this.snapshot = null;
        }

        /// <summary>
        /// Revert to the snapshot (CLEARSNAPSHOT is called)
        /// </summary>
        public void RevertToSnapshot()
        {
            if (this.snapshot != null)
            {
                // Fields are assigned directly, so no change notifications are raised. The
                // snapshot is then discarded.
                this.daysOfWeek = this.snapshot.daysOfWeek;
                this.disabled = this.snapshot.disabled;
                this.endTime = this.snapshot.endTime;
                this.maxBitRate = this.snapshot.maxBitRate;
                this.startTime = this.snapshot.startTime;

                this.snapshot = null;
            }
        }
        #endregion
    }
}
