/*
 * Turns the name/value Pair array that describes a vault's capabilities into typed, read-only
 * properties. The internal constructor rejects a null or empty id or array, then scans every pair
 * once. It matches field names against the constants and parses one integer and four flags,
 * ignoring pairs with other names. Values cannot change after construction, and the class is
 * marked Serializable.
 */
using System;

using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Vaults
{
    [Serializable]
    public class VaultFeatures
    {
        #region Fields

        /// <summary>
        /// Field names expected in the Pair array; matching uses exact, case-sensitive string
        /// equality.
        /// </summary>
        private const string MAX_JOB_NAME_LENGTH         = "MaxTaskNameLength"; 
        private const string SUPPORT_RANDOM_RESTORE      = "SupportRandomRestore";
        private const string DATA_ENCRYPTION_REQUIRED    = "AcceptEncryptedDataOnly";
        private const string ALLOW_RVMR                  = "AllowRVMR";
        private const string SUPPORT_LOAD_MANAGEMENT     = "SupportLoadManagement";

        private string vaultComputerId;
        /// <summary>
        /// A feature absent from the array keeps its default: 0 for the length and false for each
        /// flag.
        /// </summary>
        private int jobNameLength;
        private bool supportRandomRestore;
        private bool dataEncryptionRequired;
        private bool supportRapidVMRecovery;
        private bool supportLoadManagement;

        #endregion

        #region Constructor

        internal VaultFeatures(string vaultComputerId, Pair[] vaultFeatures)
        {
            if (string.IsNullOrEmpty(vaultComputerId))
            {
                // An empty id is also reported as ArgumentNullException, not ArgumentException.
                throw new ArgumentNullException("vaultComputerId");
            }

            this.vaultComputerId = vaultComputerId;

            if (vaultFeatures == null || vaultFeatures.Length == 0)
            {
                throw new ArgumentNullException("vaultFeatures");
            }

            foreach (Pair pair in vaultFeatures)
            {
                if (pair.field == MAX_JOB_NAME_LENGTH)
                {
                    // Convert.ToInt32 throws FormatException for a non-numeric value and returns 0
                    // for null. If a field appears more than once, the last pair wins, for this
                    // field and the flags alike.
                    jobNameLength = Convert.ToInt32(pair.value);
                }

                if (pair.field == SUPPORT_RANDOM_RESTORE)
                {
                    // Only the exact string "1" turns a flag on, so "1" gives true while "true",
                    // "0" or null give false.
                    supportRandomRestore = pair.value == "1";
                }                

                if (pair.field == DATA_ENCRYPTION_REQUIRED)
                {
                    dataEncryptionRequired = pair.value == "1";
                }

                if (pair.field == ALLOW_RVMR)
                {
                    supportRapidVMRecovery = pair.value == "1";
                }

                if (pair.field == SUPPORT_LOAD_MANAGEMENT)
                {
                    supportLoadManagement = pair.value == "1";
                }
            }
        }

        #endregion

        #region Public Properties        

        public String VaultComputerId
        {
            get { return vaultComputerId; }
        }

        public int JobNameLength
        {
            get { return jobNameLength; }
        }

        public bool SupportRandomRestore
        {
            get { return supportRandomRestore; }
        }

        public bool DataEncryptionRequired
        {
            get { return dataEncryptionRequired; }
        }

        public bool SupportRapidVMRecovery
        {
            get { return supportRapidVMRecovery; }
        }

        public bool SupportLoadManagement
        {
            get { return supportLoadManagement; }
        }

        #endregion
    }
}
