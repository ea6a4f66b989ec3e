using System;
using System.Globalization;

namespace TalviVel.UI.Shared.Build
{
    /// <summary>
    /// Defines the version numbers for all modules in this solution
    /// </summary>
    public class ApplicationVersion
    {
        // The version is updated by Jenkins.  The format is Mmm.Ppp.bbb where:
        // M = Major version
        // mm = Minor version
        // P = Patch version
        // pp = Patch version
        // b*3 = Build number

        private const string MAJOR = "9";
        /// <summary>
        /// MINOR and PATCH are joined with no dot in Version, so 9, 9, 9, 9000 gives "9.99.9000".
        /// FileVersion keeps four dotted parts: "9.9.9.9000".
        /// </summary>
        private const string MINOR = "9";
        private const string PATCH = "9";
        private const string BUILD = "9000";

        /// <summary>
        /// Major version + Minor version and Patch version + Build
        /// </summary>
        public const string Version = MAJOR + "." + MINOR + PATCH + "." + BUILD;

        /// <summary>
        /// Major version + Minor version + Patch version + Build
        /// </summary>
        public const string FileVersion = MAJOR + "." + MINOR + "." + PATCH + "." + BUILD;

        /// <summary>
        /// Time of the build
        /// </summary>
        private const string buildDate = "10/15/2014 9:00:02 AM";

        /// <summary>
        /// The date is parsed again on every read. A buildDate that does not match the pattern
        /// makes each read throw FormatException.
        /// </summary>
        public static DateTime BuildDate
        {
            get
            {
                // The invariant culture keeps "AM"/"PM" and the M/d order fixed on any machine.
                // AssumeUniversal with ToUniversalTime yields a Utc-kind value with the same clock
                // time, so 9:00:02 AM reads back as 09:00:02 UTC.
                return DateTime.ParseExact(buildDate, "M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal).ToUniversalTime();
            }
        }

        /// <summary>
        /// Public consts are copied into the assemblies that use them when those assemblies
        /// compile, so a change here reaches them only after they are rebuilt.
        /// </summary>
        public const string copyrightDate = "© 2019 Milero, Inc.";

        public const string companyName = "";

        //***** DO NOT CHANGE ANYTHING BELOW THIS LINE *********//
        // The values below this point are not updated as part of the
        // build process and should be left alone at all times.
        //**********************************************************//

        /// <summary>
        /// The version of the nameservice that the agent expects to find it's certificates
        /// in.
        /// </summary>
        /// <remarks>Do not change anything below this line.  These values are not updated
        /// as part of the build process.  They are used by the agent name tool in creating
        /// the nameservice.dll as a resource</remarks>
        public const string agentNameToolVersion = "6.21.1234";
        public const string agentNameToolMajorVersion = "5";
        public const string agentNameToolMinorVersion = "60";
        public const string agentNameToolPatchVersion = "2135";
        /// <summary>
        /// Time of the build
        /// </summary>
        public const string agentNameToolBuildDate = "10/15/2014 9:00:02 AM";
    }
}
