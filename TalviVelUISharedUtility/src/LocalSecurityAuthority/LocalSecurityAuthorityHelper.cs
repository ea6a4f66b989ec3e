using TalviVel.UI.Shared.Utility.LocalSecurityAuthority;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Security.Principal;

namespace TalviVel.UI.Shared.Utility.LocalSecurityAuthority
{
    /// <summary>
    /// Wraps one open LSA policy handle, opened in the constructor and closed by Dispose; every
    /// lookup goes through that handle, so no method works after Dispose.
    /// </summary>
    public class LocalSecurityAuthorityHelper : IDisposable
    {
        #region Constants
        /// <summary>
        /// These NTSTATUS codes get their own exception types; any other nonzero status becomes a
        /// Win32Exception after conversion by LsaNtStatusToWinError.
        /// </summary>
        private const uint STATUS_ACCESS_DENIED = 0xc0000022;
        private const uint STATUS_INSUFFICIENT_RESOURCES = 0xc000009a;
        private const uint STATUS_NO_MEMORY = 0xc0000017;
        // These statuses are not failures for the enumeration and lookup below.
        private const uint STATUS_SOME_NOT_MAPPED = 0x00000107;
        private const uint STATUS_NO_MORE_ENTRIES = 0x8000001A;
        #endregion

        #region Fields
        private IntPtr lsaHandle;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalSecurityAuthorityHelper"/> class.
        /// </summary>
        public LocalSecurityAuthorityHelper()
        {
            // A null system name leaves the system-name array null, which opens the policy on the
            // local machine.
            Initialize(null);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalSecurityAuthorityHelper"/> class.
        /// </summary>
        /// <param name="systemName">Name of the system.</param>
        public LocalSecurityAuthorityHelper(string systemName)
        {
            Initialize(systemName);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Releases the handle to the Local Security Authority.
        /// </summary>
        public void Dispose()
        {
            // The zero check lets Dispose run more than once without closing the same handle
            // twice.
            if (lsaHandle != IntPtr.Zero)
            {
                LocalSecurityAuthorityAPI.LsaClose(lsaHandle);
                lsaHandle = IntPtr.Zero;
            }

            // The class declares no finalizer, so this call only keeps Dispose matching the usual
            // dispose pattern.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Initializes the specified system name.
        /// </summary>
        /// <param name="systemName">Name of the system.</param>
        private void Initialize(string systemName)
        {
            // Zero the handle first so Dispose skips LsaClose if LsaOpenPolicy fails and the
            // constructor throws.
            lsaHandle = IntPtr.Zero;
            LocalSecurityAuthorityAPI.LSA_OBJECT_ATTRIBUTES objectAttributes;
            objectAttributes.RootDirectory = IntPtr.Zero;
            objectAttributes.ObjectName = IntPtr.Zero;
            objectAttributes.Attributes = 0;
            objectAttributes.SecurityDescriptor = IntPtr.Zero;
            objectAttributes.SecurityQualityOfService = IntPtr.Zero;
            // Length must be the marshalled size of the structure; the other members stay zero or
            // null.
            objectAttributes.Length = Marshal.SizeOf(typeof(LocalSecurityAuthorityAPI.LSA_OBJECT_ATTRIBUTES));

            LocalSecurityAuthorityAPI.LSA_UNICODE_STRING[] sysName = null;
            if (systemName != null)
            {
                sysName = new LocalSecurityAuthorityAPI.LSA_UNICODE_STRING[1];
                sysName[0] = InitLsaString(systemName);
            }

            // Opens the handle to the Local Security Authority
            uint result = LocalSecurityAuthorityAPI.LsaOpenPolicy(sysName, ref objectAttributes, (int)LocalSecurityAuthorityAPI.Access.PolicyAllAccess, out lsaHandle);
            // Any nonzero status makes the constructor throw, so a constructed instance always
            // holds an open handle.
            if (result != 0)
            {
                if (result == STATUS_ACCESS_DENIED)
                {
                    throw new UnauthorizedAccessException();
                }
                // Both resource statuses map to OutOfMemoryException, so callers see one failure
                // type for low memory.
                if ((result == STATUS_INSUFFICIENT_RESOURCES) || (result == STATUS_NO_MEMORY))
                {
                    throw new OutOfMemoryException();
                }

                throw new Win32Exception(LocalSecurityAuthorityAPI.LsaNtStatusToWinError((int)result));
            }
        }

        /// <summary>
        /// Retrieves the privileges and user rights for the specified security identifier (SID).
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns>List of privileges and user rights for the specified SID</returns>
        private List<string> EnumerateAccountRights(string account)
        {
            List<string> result = new List<string>();

            // GetAccountSID throws on a failed name lookup, so an unknown account raises an
            // exception instead of returning an empty list.
            IntPtr sid = GetAccountSID(account);
            if (sid != (IntPtr)0)
            {
                IntPtr userRights;
                UInt32 countOfRights;
                uint resultConstant = LocalSecurityAuthorityAPI.LsaEnumerateAccountRights(lsaHandle, sid, out userRights, out countOfRights);
                try
                {
                    if (resultConstant == 0)
                    {
                        // The rights come back as a packed array of LSA_UNICODE_STRING, so the
                        // pointer advances by one marshalled struct per item.
                        IntPtr myItr = userRights;
                        for (UInt32 i = 0; i < countOfRights; i++)
                        {
                            LocalSecurityAuthorityAPI.LSA_UNICODE_STRING userRight = (LocalSecurityAuthorityAPI.LSA_UNICODE_STRING)Marshal.PtrToStructure(myItr, typeof(LocalSecurityAuthorityAPI.LSA_UNICODE_STRING));
                            result.Add(userRight.Buffer);
                            myItr += Marshal.SizeOf(userRight);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                finally
                {
                    // The rights buffer is freed in finally so it is released even when reading an
                    // entry throws.
                    LocalSecurityAuthorityAPI.LsaFreeMemory(userRights);
                    Marshal.FreeHGlobal(sid);
                }
            }

            return result;
        }

        /// <summary>
        /// Retrieves the users or groups with the specified privilege.
        /// </summary>
        /// <param name="privilege">The privilege.</param>
        /// <returns>List of users or groups with the specified privilege</returns>
        private List<string> EnumerateAccountsWithUserRight(string privilege)
        {
            List<string> result = new List<string>();

            LocalSecurityAuthorityAPI.LSA_UNICODE_STRING[] userRights = new LocalSecurityAuthorityAPI.LSA_UNICODE_STRING[1];
            userRights[0] = InitLsaString(privilege);

            IntPtr buffer;
            int countReturned;
            uint resultConstant = LocalSecurityAuthorityAPI.LsaEnumerateAccountsWithUserRight(lsaHandle, userRights, out buffer, out countReturned);
            if (resultConstant == 0)
            {
                // All enumeration entries are copied out before LsaLookupSids, which takes the
                // same buffer as its array of SIDs.
                LocalSecurityAuthorityAPI.LSA_ENUMERATION_INFORMATION[] lsaEnumInfo = new LocalSecurityAuthorityAPI.LSA_ENUMERATION_INFORMATION[countReturned];

                // ToInt64 keeps the full address, so this walk gives correct addresses in 32-bit
                // and 64-bit processes.
                long offsetBuffer = buffer.ToInt64();
                for (int i = 0; i < countReturned; i++)
                {
                    lsaEnumInfo[i] = (LocalSecurityAuthorityAPI.LSA_ENUMERATION_INFORMATION)Marshal.PtrToStructure(new IntPtr(offsetBuffer), typeof(LocalSecurityAuthorityAPI.LSA_ENUMERATION_INFORMATION));
                    offsetBuffer += Marshal.SizeOf(typeof(LocalSecurityAuthorityAPI.LSA_ENUMERATION_INFORMATION));
                }

                IntPtr domainList;
                IntPtr namesBuffer;
                // The count passed here must match countReturned, because the names buffer is read
                // back with that same count.
                resultConstant = LocalSecurityAuthorityAPI.LsaLookupSids(lsaHandle, lsaEnumInfo.Length, buffer, out domainList, out namesBuffer);
                if (resultConstant == 0 || resultConstant == STATUS_SOME_NOT_MAPPED)
                {
                    LocalSecurityAuthorityAPI.LSA_TRANSLATED_NAME[] lsaNames = new LocalSecurityAuthorityAPI.LSA_TRANSLATED_NAME[countReturned];

                    long offsetNames = namesBuffer.ToInt64();
                    for (int i = 0; i < countReturned; i++)
                    {
                        lsaNames[i] = (LocalSecurityAuthorityAPI.LSA_TRANSLATED_NAME)Marshal.PtrToStructure(new IntPtr(offsetNames), typeof(LocalSecurityAuthorityAPI.LSA_TRANSLATED_NAME));
                        offsetNames += Marshal.SizeOf(typeof(LocalSecurityAuthorityAPI.LSA_TRANSLATED_NAME));

                        LocalSecurityAuthorityAPI.LSA_UNICODE_STRING useInfo = lsaNames[i].Name;
                        // Length is in bytes and each UTF-16 character takes two, so a Length of
                        // 14 keeps the first 7 characters. An entry that could not be mapped
                        // may carry no name and is skipped.
                        if (useInfo.Buffer != null)
                        {
                            result.Add(useInfo.Buffer.Substring(0, (int)useInfo.Length / 2));
                        }
                    }

                    // These buffers are freed once the names have been read.
                    LocalSecurityAuthorityAPI.LsaFreeMemory(buffer);
                    LocalSecurityAuthorityAPI.LsaFreeMemory(domainList);
                    LocalSecurityAuthorityAPI.LsaFreeMemory(namesBuffer);
                }
                else
                {
                    LocalSecurityAuthorityAPI.LsaFreeMemory(buffer);
                    ThrowException(resultConstant);
                }
            }
            else if (resultConstant != STATUS_NO_MORE_ENTRIES)
            {
                ThrowException(resultConstant);
            }

            return result;
        }

        /// <summary>
        /// Converts a string to an LSA_UNICODE_STRING.
        /// </summary>
        /// <param name="value">The string to be converted.</param>
        /// <returns>Returns an LSA_UNICODE_STRING.</returns>
        private LocalSecurityAuthorityAPI.LSA_UNICODE_STRING InitLsaString(string value)
        {
            // The largest allowed length is 0x7ffe characters (32766). Doubled that is 65532
            // bytes, and with 2 more for the terminator it is 65534, which still fits the ushort
            // MaximumLength.
            if (value.Length > 0x7ffe)
            {
                throw new ArgumentException("String value was longer than 32KB.");
            }

            LocalSecurityAuthorityAPI.LSA_UNICODE_STRING result = new LocalSecurityAuthorityAPI.LSA_UNICODE_STRING();
            result.Buffer = value;
            // Length counts bytes without the terminator, so "abc" gives Length 6 and
            // MaximumLength 8.
            result.Length = (ushort)(value.Length * 2);
            result.MaximumLength = (ushort)(result.Length + 2);
            return result;
        }

        /// <summary>
        /// Gets the account SID.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns>Pointer to security identifier (SID)</returns>
        private IntPtr GetAccountSID(string account)
        {
            LocalSecurityAuthorityAPI.LSA_UNICODE_STRING[] accountName = new LocalSecurityAuthorityAPI.LSA_UNICODE_STRING[1];
            LocalSecurityAuthorityAPI.LSA_TRANSLATED_SID2 trans = new LocalSecurityAuthorityAPI.LSA_TRANSLATED_SID2();
            IntPtr domainInfo = IntPtr.Zero;
            IntPtr sids = IntPtr.Zero;

            accountName[0] = InitLsaString(account);
            trans.Sid = IntPtr.Zero;
            // One name is translated with flags set to 0; the domain list and the SID array both
            // come back as LSA-allocated buffers.
            int resultConstant = LocalSecurityAuthorityAPI.LsaLookupNames2(lsaHandle, 0, 1, accountName, ref domainInfo, ref sids);
            if (resultConstant != 0)
            {
                if (sids != IntPtr.Zero)
                {
                    LocalSecurityAuthorityAPI.LsaFreeMemory(sids);
                }
                if (domainInfo != IntPtr.Zero)
                {
                    LocalSecurityAuthorityAPI.LsaFreeMemory(domainInfo);
                }
                throw new Win32Exception(LocalSecurityAuthorityAPI.LsaNtStatusToWinError(resultConstant));
            }

            // Only the first translated entry is read, because exactly one name was submitted.
            trans = (LocalSecurityAuthorityAPI.LSA_TRANSLATED_SID2)Marshal.PtrToStructure(sids, typeof(LocalSecurityAuthorityAPI.LSA_TRANSLATED_SID2));

            // The returned Sid points into the sids buffer, so it is copied before this buffer is
            // freed.
            IntPtr sidCopy = IntPtr.Zero;
            if (trans.Sid != IntPtr.Zero)
            {
                SecurityIdentifier sidValue = new SecurityIdentifier(trans.Sid);
                byte[] sidBytes = new byte[sidValue.BinaryLength];
                sidValue.GetBinaryForm(sidBytes, 0);
                sidCopy = Marshal.AllocHGlobal(sidBytes.Length);
                Marshal.Copy(sidBytes, 0, sidCopy, sidBytes.Length);
            }
            LocalSecurityAuthorityAPI.LsaFreeMemory(sids);
            LocalSecurityAuthorityAPI.LsaFreeMemory(domainInfo);

            return sidCopy;
        }

        /// <summary>
        /// Throws the exception.
        /// </summary>
        /// <param name="result">The result.</param>
        private void ThrowException(uint result)
        {
            if (result == STATUS_ACCESS_DENIED)
            {
                throw new UnauthorizedAccessException();
            }
            if ((result == STATUS_INSUFFICIENT_RESOURCES) || (result == STATUS_NO_MEMORY))
            {
                throw new OutOfMemoryException();
            }

            throw new Win32Exception(LocalSecurityAuthorityAPI.LsaNtStatusToWinError((int)result));
        }

        /// <summary>
        /// Determines whether [has privilege] [the specified privilege].
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="privilege">The privilege.</param>
        /// <returns>
        /// 	<c>true</c> if [has privilege] [the specified privilege]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasPrivilege(string account, Privileges privilege)
        {
            // The match is an exact, case-sensitive comparison between the enum name and the right
            // string that LSA returns.
            return EnumerateAccountRights(account).Contains(privilege.ToString());
        }

        /// <summary>
        /// Determines whether [has right] [the specified right].
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="right">The right.</param>
        /// <returns>
        /// 	<c>true</c> if [has right] [the specified right]; otherwise, <c>false</c>.
        /// </returns>
        public bool HasRight(string account, Rights right)
        {
            return EnumerateAccountRights(account).Contains(right.ToString());
        }

        /// <summary>
        /// Gets the account privileges.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns>List of account privileges</returns>
        public List<Privileges> GetAccountPrivileges(string account)
        {
            List<Privileges> result = new List<Privileges>();
            List<string> privs = EnumerateAccountRights(account);
            foreach (string priv in privs)
            {
                // Rights and privileges share one LSA list, so strings with no member in the
                // requested enum are skipped instead of making Parse throw.
                if (Enum.IsDefined(typeof(Privileges), priv))
                {
                    result.Add((Privileges)Enum.Parse(typeof(Privileges), priv));
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the account rights.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <returns>List of account rights</returns>
        public List<Rights> GetAccountRights(string account)
        {
            List<Rights> result = new List<Rights>();
            List<string> privs = EnumerateAccountRights(account);
            foreach (string priv in privs)
            {
                if (Enum.IsDefined(typeof(Rights), priv))
                {
                    result.Add((Rights)Enum.Parse(typeof(Rights), priv));
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the privileged accounts by Privilege.
        /// </summary>
        /// <param name="userPrivilege">User privilege.</param>
        /// <returns>List of privileged accounts</returns>
        public List<string> GetPrivilegedAccounts(Privileges userPrivilege)
        {
            return EnumerateAccountsWithUserRight(userPrivilege.ToString());
        }

        /// <summary>
        /// Gets the privileged accounts by right.
        /// </summary>
        /// <param name="userRight">User right.</param>
        /// <returns>List of privileged accounts</returns>
        public List<string> GetPrivilegedAccounts(Rights userRight)
        {
            return EnumerateAccountsWithUserRight(userRight.ToString());
        }
        #endregion
    }
}
