/*
 * Records where a timeout surfaced, as a LocationType fixed at construction and exposed read-only
 * through Location. It derives from System.Exception, not System.TimeoutException, so catch
 * (System.TimeoutException) does not catch it. Inside this namespace the bare name
 * TimeoutException refers to this class.
 */
using System;

namespace TalviVel.Utility
{
    public class TimeoutException : System.Exception
    {
        /// <summary>
        /// The exceptions have been modified to record the location of the 
        /// exceptions. The following enumeration gives the location of exceptions
        /// </summary>
        public enum LocationType
        {
            //User Portal
            Page,
            Modal,
            Callback,
            WebService
        }

        private LocationType location;

        /// <summary>
        /// It is necessary to record the origin of timeout. It is very 
        /// important to identify where the timeout is taking place so
        /// that the user can make sure that any important changes he has 
        /// done is saved on the server side
        /// </summary>
        public LocationType Location
        {
            get
            {
                return this.location;
            }
        }

        /// <summary>
        /// To record the type of the exceptions thrown
        /// </summary>
        /// <param name="location"></param>
        public TimeoutException(LocationType location)
        {
            // The only place location is set, so Location always returns the value given here.
            this.location = location;
        }
    }
}
