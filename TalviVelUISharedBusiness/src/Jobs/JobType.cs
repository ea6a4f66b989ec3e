/*
 * Wraps each JobTypeName value in an EnumeratedType instance that carries the enum value and a
 * text value, and exposes one shared static instance per known job type. An instance can be built
 * from the enum, using its name as the text, or from a string, which is parsed back to the enum
 * when possible.
 */
namespace TalviVel.UI.Shared.Business.Jobs
{
    using TalviVel.Shared.Constants;
    using System;

    [Serializable]
    public class JobType : EnumeratedType
    {
        #region Fields
        public static readonly JobType BadJobFormat = new JobType(JobTypeName.BadJobFormat);
        public static readonly JobType Dpm = new JobType(JobTypeName.Dpm);
        public static readonly JobType Exchange = new JobType(JobTypeName.Exchange);
        public static readonly JobType Exchange2010 = new JobType(JobTypeName.Exchange2010);
        public static readonly JobType ExchangeVss = new JobType(JobTypeName.ExchangeVss);
        public static readonly JobType ExchangeMapi = new JobType(JobTypeName.ExchangeMapi);
        public static readonly JobType LocalFile = new JobType(JobTypeName.LocalFile);
        public static readonly JobType MappedFile = new JobType(JobTypeName.MappedFile);
        public static readonly JobType Nfs = new JobType(JobTypeName.Nfs);
        public static readonly JobType Oracle = new JobType(JobTypeName.Oracle);
        public static readonly JobType OracleRman = new JobType(JobTypeName.OracleRman);
        public static readonly JobType SharePoint = new JobType(JobTypeName.SharePoint);
        public static readonly JobType SqlServer2012 = new JobType(JobTypeName.SqlServer2012);
        public static readonly JobType SqlServer = new JobType(JobTypeName.SqlServer);
        public static readonly JobType Unc = new JobType(JobTypeName.Unc);
        public static readonly JobType Undefined = new JobType(JobTypeName.Undefined);
        public static readonly JobType Vault = new JobType(JobTypeName.Vault);
        public static readonly JobType VMWare = new JobType(JobTypeName.VMWare);
        public static readonly JobType VSphere = new JobType(JobTypeName.VSphere);
        public static readonly JobType VolumeImage = new JobType(JobTypeName.VolumeImage);
        public static readonly JobType HyperV = new JobType(JobTypeName.HyperV);
        public static readonly JobType SystemVolume = new JobType(JobTypeName.SystemVolume);
        public static readonly JobType VDA = new JobType(JobTypeName.VDA);
        #endregion

        #region Constructors
        public JobType(JobTypeName jobTypeName) : base(jobTypeName, jobTypeName.ToString()) { }

        /// <summary>
        /// The raw string is kept as the text value even when it names no JobTypeName member; in
        /// that case the enum value passed to the base is null.
        /// </summary>
        public JobType(string value) : base(GetJobTypeFromString(value), value) { }
        #endregion

        #region Properties
        internal JobTypeName JobTypeName
        {
            // Unboxes the enumeration value held by the base class, which must be a JobTypeName
            // for this cast to succeed.
            get { return (JobTypeName)this.EnumerationValue; }
        }
        #endregion

        #region Methods
        private static object GetJobTypeFromString(string value)
        {
            try
            {
                // Enum.Parse here is case-sensitive and also accepts numeric strings. Null, empty
                // or unknown names throw, and the catch turns any such failure into null.
                return (JobTypeName)Enum.Parse(typeof(JobTypeName), value);
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
