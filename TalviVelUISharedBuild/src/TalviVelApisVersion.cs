using System;
using System.Globalization;

namespace TalviVel.UI.Shared.Build
{
    /// <summary>
    /// Defines the version numbers for all API DLLs in this solution
    /// </summary>
    public class TalviVelApisVersion
    {
        // The version is updated by Jenkins.  The format is Mmm.Ppp.bbb where:
        // M = Major version
        // mm = Minor version
        // P = Patch version
        // pp = Patch version
        // b*3 = Build number
        // Update the version number to "Product version + Star Version" and "Star version"
        private const string MAJOR = "9";
        private const string MINOR = "0";
        private const string PATCH = "0";
        private const string BUILD = "0";

        /// <summary>
        /// Major(Product) version + Minor (Star version) version + PATCH* version + Build Version
        /// </summary>
        public const string Version = MAJOR + "." + MINOR + "." + PATCH + "." + BUILD;

        /// <summary>
        /// Time of the TalviVelApis build
        /// </summary>
        private const string buildDate = "1/10/2020 3:37:49 PM";

        /// <summary>
        /// This is parsed again on every read. buildDate must match the M/d/yyyy h:mm:ss tt
        /// pattern, or each read throws FormatException.
        /// </summary>
        public static DateTime BuildDate
        {
            get
            {
                // The invariant culture fixes the AM/PM text and the month-first order.
                // AssumeUniversal treats "3:37:49 PM" as UTC, and ToUniversalTime returns 15:37:49
                // with Utc kind.
                return DateTime.ParseExact(buildDate, "M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).ToUniversalTime();
            }
        }

        /// <summary>
        /// Copyright in the format: "© [Year], [Company Name] Inc."
        /// </summary>
        public const string CopyrightDate = "© 2021 Milero, Inc.";

        /// <summary>
        /// Name of the company. e.g. "Milero, Inc."
        /// </summary>
        public const string CompanyName = "Milero, Inc.";

        //***** DO NOT CHANGE ANYTHING BELOW THIS LINE *********//
        // The values below this point are not updated as part of the
        // build process and should be left alone at all times.
        //**********************************************************//

        /// <summary>
        /// Time of the build
        /// </summary>
        public const string AgentNameToolBuildDate = "1/10/2020 3:37:49 PM";
    }
}
