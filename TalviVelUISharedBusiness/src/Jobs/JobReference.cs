/*
 * Value object around an agent job id string. Equality, hashing and ToString all use that string.
 * The public constructor rejects null or empty ids, so only the internal parameterless
 * constructor, used for Empty, produces an empty id. VaultJobId is derived on each read from the
 * id's trailing 36 characters, parsed as a GUID.
 */
using System;

namespace TalviVel.UI.Shared.Business.Jobs
{
    [Serializable]
    public class JobReference : BusinessObject
    {
        /// <summary>
        /// Shared instance for "no job". It can only be built through the internal constructor,
        /// because the public one rejects an empty id.
        /// </summary>
        internal static readonly JobReference Empty = new JobReference();
        /// <summary>
        /// Character count of a GUID in its hyphenated text form, such as 8-4-4-4-12 digits.
        /// </summary>
        private const int GUID_LENGTH = 36;
        private string jobId;
        private Guid vaultJobId;

        internal JobReference()
        {
            jobId = string.Empty;
        }

        public JobReference(string jobId)
        {
            if (jobId == null)
            {
                throw new ArgumentNullException("jobId");
            }
            if (jobId == string.Empty)
            {
                throw new ArgumentException("jobId");
            }
            this.jobId = jobId;
        }
        /// <summary>
        /// Takes the substring starting at Length minus 36. For example, a 40-character id is
        /// parsed from index 4. Ids shorter than 36 characters make Substring throw. The parsed
        /// value is also stored in vaultJobId.
        /// </summary>
        private Guid ExtractVaultJobIdFromAgentJobId()
        {
            int startOfVaultId = jobId.Length - GUID_LENGTH;
            return vaultJobId = new Guid(jobId.Substring(startOfVaultId));
        }

        #region Properties

        public string JobId
        {
            get { return jobId; }
        }

        /// <summary>
        /// Any failure, whether from a short id or non-GUID text, is rethrown as a FormatException
        /// with the original as its inner exception.
        /// </summary>
        public virtual Guid VaultJobId
        {
            get
            {
                try
                {
                    return ExtractVaultJobIdFromAgentJobId();
                }
                catch (Exception e)
                {
                    throw new FormatException("Invalid VaultJobId in job reference", e);
                }
            }
        }

        #endregion

        #region Equality & similarity indicators

        public override bool Equals(Object obj)
        {
            JobReference that = obj as JobReference;
            // The cast makes this call the overloaded ==, which checks null with ReferenceEquals
            // and so does not call back into Equals.
            if (that == (JobReference)null)
            {
                return false;
            }
            
            // Ordinal comparison of the id strings, so the ids must match exactly, including case.
            return this.jobId == that.jobId;
        }

        public static bool operator ==(JobReference one, JobReference two)
        {
            // Also covers the case where both are null, which compare as equal.
            if(ReferenceEquals(one, two))
            {
                return true;
            }
            if(ReferenceEquals(one,null) || ReferenceEquals(two,null))
            {
                return false;
            }
            return one.Equals(two);
        }

        public static bool operator !=(JobReference one, JobReference two)
        {
            if (ReferenceEquals(one, two))
            {
                return false;
            }
            if (ReferenceEquals(one, null) || ReferenceEquals(two, null))
            {
                return true;
            }
            return !(one.Equals(two));
        }

        public override int GetHashCode()
        {
            return this.jobId.GetHashCode();
        }

        public override string ToString()
        {
            return this.jobId;
        }
        #endregion
    }
}
