/*
 * Carries a vSphere failure reason with optional message text and an inner exception. The message
 * is handed to the base class as the only format argument.
 */
namespace TalviVel.UI.Shared.Business.Agents.Vsphere
{
    using System;
    using TalviVel.UI.Shared.Business.Common;

    public class VSphereBusinessException : BusinessException<VSphereBusinessException.ReasonType>
    {
        private string message;

        public VSphereBusinessException(VSphereBusinessException.ReasonType reasonType, string message, Exception innerException)
            : base(reasonType, innerException)
        {
            this.message = message;
        }

        /// <summary>
        /// Leaves message null, so GetMessageFormatObjects returns one null argument.
        /// </summary>
        public VSphereBusinessException(VSphereBusinessException.ReasonType reasonType, Exception innerException)
            : base(reasonType, innerException)
        {
        }

        public VSphereBusinessException(VSphereBusinessException.ReasonType reasonType, string message)
            : this(reasonType, message, null)
        {
        }

        public VSphereBusinessException(VSphereBusinessException.ReasonType reasonType)
            : this(reasonType, null, null)
        {
        }

        /// <summary>
        /// VsphereAgent raises LoadHostsFailed, LoadDataStoresFailed and LoadDatastoreFoldersFailed
        /// from its loaders. It raises MigrateRVMRFailed and TemporaryDatastoreSameAsPermanent from
        /// StartVSphereRvmrMigration.
        /// </summary>
        public enum ReasonType
        {
            LoadDataStoresFailed = 0,
            LoadHostsFailed = 1,
            LoadDatastoreFoldersFailed = 2,
            MigrateRVMRFailed = 3,
            TemporaryDatastoreSameAsPermanent = 4
        }

        protected override object[] GetMessageFormatObjects()
        {
            return new object[] { this.message };
        }
    }
}
