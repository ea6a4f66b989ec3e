using System;
using System.Data.SqlTypes;
using System.Globalization;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// This class was created to support handling date ranges. The Agent InsertOrUpdates Vault Registration dates when Vault Sync jobs are
    /// completed. If the Job is Cancelled then the Vault Registration dates end up with Zero values because the Agent calls MaxDate() and
    /// then sets Vault Registration Start and/or End dates to zero. This class helps us handle when these values are zero.
    /// 
    /// There are two Private members of this class. One is a string that holds the Agent date in the form: 0000-00-00T00:00:00.00+00:00
    ///            the other is a part of a SqlTypeDateTime. We chose to only keep these two representations of date and time to avoid
    ///            converting that information over and over when moving from the Agent where it's produced to the SOAP accessor, then to 
    ///            the VaultService where it is saved off in EBS DB and then back our in the form of a VaultRegistration Object
    /// 
    /// The reason this class exists is because per our application rule - we save off date information in UTC to the DB. So when we take
    /// a date from the Agent which is in "any" client side format - we need to convert it to UTC. I'm not sure that all browsers
    /// send AJAX date strings back to us in UTC, I DO know the Agent sends it in whatever machine it's running on's time and that our
    /// website can be in some other time zone than the Agent.
    /// 
    /// But we eventually push this date to our DB in UTC form. Prior to this class existing, whenever we got a new date, we
    /// would take it from its respective string representation we got from Agent or AJAX (in Agent's DateTime form 0000-00-00T00:01:00.00+00:00)
    /// Then take that set of DateTime, and convert it to UTC whenever we move it into the DDML Class that is used on both sides. 
    /// Previously, we either surrounded the value with a try/catch or just assumed the format was correct. Now we can surround the value we 
    /// get from the DDML with a nice if statement:
    /// example
    /// if (Job.VaultRegistration[0].StartDate.isValid){
    ///    ... work with the valid date
    /// }
    ///
    ///
    /// This has lead to some minor global code refactoring and renaming where the member vars that hold date/time are prefixed with "dt"
    /// </summary>
    public class AgentDateTime
    {
        /// <summary>
        /// Escaped dash and T are literal separators; "ff" is two fractional digits and "zzz" a
        /// signed offset such as +02:00.
        /// </summary>
        internal const string AGENT_DATE_TIME_FORMAT = "yyyy\\-MM\\-dd\\THH:mm:ss.ffzzz";
        internal const string AGENT_DATE_TIME_FORMAT_WITHOUT_TIMEZONE = "yyyy\\-MM\\-dd\\THH:mm:ss.ff";
        internal const string AGENT_DATE_TIME_FORMAT_ZERO_VALUE = "0000-00-00T00:00:00.00+00:00";

        /// <summary>
        /// Null stands for the agent's all-zero date; any real value is kept in UTC.
        /// </summary>
        private DateTime? dateTime;
        public AgentDateTime(string dateTime)
        {
            // The all-zero string cannot be parsed as a date, so it must be caught before
            // ParseExact or it would throw.
            if (dateTime == AGENT_DATE_TIME_FORMAT_ZERO_VALUE) //then we have received a zero value datetime, most likely. ***This will be 
            {                                                   //important for establishing zero dates that are after cancelling a VST job***
                this.dateTime = null;
            }
            else
            {
                IFormatProvider culture = new CultureInfo("en-US");
                // AdjustToUniversal shifts by the offset, so "2020-01-01T10:00:00.00+02:00"
                // becomes 08:00 UTC. Any other format throws FormatException.
                this.dateTime = DateTime.ParseExact(dateTime, AGENT_DATE_TIME_FORMAT, culture, DateTimeStyles.AdjustToUniversal);
            }
        }

        public AgentDateTime(DateTime dateTime)
        {
            // Unspecified and Utc kinds are stored as given; only Local values are converted.
            if (dateTime.Kind == DateTimeKind.Local)
                dateTime = dateTime.ToUniversalTime();

            this.dateTime = dateTime;
        }

        public static AgentDateTime Now
        {
            get { return new AgentDateTime(DateTime.UtcNow); }
        }

        public DateTime DateTime
        {
            // Throws InvalidOperationException when the value is the zero date, so check
            // NullableDateTime first.
            get { return dateTime.Value; }
        }

        public DateTime? NullableDateTime
        {
            get { return dateTime; }
        }

        public override string ToString()
        {
            string returnValue;
            // A null round-trips back to the all-zero string the agent sent.
            if (!dateTime.HasValue)
            {
                returnValue = AGENT_DATE_TIME_FORMAT_ZERO_VALUE;
            }
            else
            {
                // The value is UTC, so a fixed "+00:00" suffix replaces "zzz", which would print
                // the server's local offset.
                returnValue = dateTime.Value.ToString(AGENT_DATE_TIME_FORMAT_WITHOUT_TIMEZONE, CultureInfo.InvariantCulture);
                returnValue += "+00:00";
            }
            return returnValue;
        }
    }
}
