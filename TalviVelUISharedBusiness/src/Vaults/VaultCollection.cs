/*
 * Holds the vaults of one agent in a list and exposes them through ICollection<Vault>, with
 * lookups by position and by VaultReference. Collections are built by the static Load, which hands
 * off to a replaceable VaultCollectionLoader. The loader asks IAgentAccess for the stored vault
 * settings, wraps any failure in a VaultCollectionBusinessException, and creates one Vault per
 * settings entry, all bound to the same agent. The loader is held in a static field, so replacing
 * it changes every later Load call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business;

namespace TalviVel.UI.Shared.Business.Vaults
{
    /// <summary>
    /// Specifies the operations that can be performed with Vaults.
    /// </summary>
    public class VaultCollection : BusinessObject, ICollection<Vault>
    {
        #region Dependencies

        /// <summary>
        /// Agent whose vaults are being managed.
        /// </summary>
        private IAgentInternal agent;

        /// <summary>
        /// Holds a list of vaults.
        /// </summary>
        private List<Vault> vaultList;

        #endregion

        #region Constructors

        internal VaultCollection(IAgentInternal agent)
        {
            if (agent == null)
            {
                // Rejecting null here means every collection, whether built by the loader or
                // directly, has an owning agent.
                throw new ArgumentNullException("agent");
            }

            this.agent = agent;
            vaultList = new List<Vault>();
        }

        #endregion

        #region Indexers

        public Vault this[int index]
        {
            // An out-of-range index throws the List's ArgumentOutOfRangeException.
            get { return vaultList[index]; }
        }

        // have to do this differently because "set" is meaningless
        public Vault this[VaultReference index]
        {
            get
            {
                // A linear scan that returns the first vault whose VaultReference equals the key,
                // or null when none matches, instead of throwing like the positional indexer.
                foreach (Vault vault in vaultList)
                {
                    if (vault.VaultReference.Equals(index))
                        return vault;
                }
                return null;
            }
        }

        #endregion

        #region ICollection<Vault> Members

        #region Add
        public void Add(Vault item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item", "vault cannot be null");
            }
            // Only null is refused; no duplicate check is made, so the same vault can be listed
            // twice.
            vaultList.Add(item);
        }
        #endregion

        #region Clear
        public void Clear()
        {
            vaultList.Clear();
        }
        #endregion

        #region Contains
        public bool Contains(Vault item)
        {
            return vaultList.Contains(item);
        }
        #endregion

        #region CopyTo
        public void CopyTo(Vault[] array, int arrayIndex)
        {
            // Always throws, so anything that copies through ICollection<T>, such as the List<T>
            // constructor or ToList, fails with NotSupportedException.
            throw new NotSupportedException("The method or operation is not implemented.");
        }
        #endregion

        #region Count
        public int Count
        {
            get { return vaultList.Count; }
        }
        #endregion

        #region IsReadOnly
        public bool IsReadOnly
        {
            get { return false; }
        }
        #endregion

        #region Remove
        /// <summary>
        /// This method should only be invoked when several data is constructed during the process of registering a new computer to any vault.
        /// Do not use this method for deleting a vault from the computer's point of view.
        /// </summary>
        /// <returns>true if item is successfully removed; otherwise, false.</returns>
        public bool Remove(Vault item)
        {
            // Removes only the first entry equal to item and returns false when none is found.
            return vaultList.Remove(item);
        }
        #endregion
        #endregion

        #region IEnumerable<Vault> Members
        public IEnumerator<Vault> GetEnumerator()
        {
            return vaultList.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return vaultList.GetEnumerator();
        }
        #endregion
        
        #region Loader

        /// <summary>
        /// Shared by all instances; it starts as the default loader.
        /// </summary>
        private static VaultCollectionLoader vaultCollectionLoader = new VaultCollectionLoader();

        internal static VaultCollectionLoader Loader
        {
            // Set-only, and the value is static, so a replacement stays in effect for every later
            // Load in the process.
            set { vaultCollectionLoader = value; }
        }

        internal static VaultCollection Load(IAgentAccess agentAccess, IAgentInternal agent)
        {
            return vaultCollectionLoader.Load(agentAccess, agent);
        }

        internal class VaultCollectionLoader
        {
            internal virtual VaultCollection Load(IAgentAccess agentAccess, IAgentInternal agent)
            {
                if (agent == null)
                {
                    // Checked before the data access call, so no load is attempted without an
                    // owner.
                    throw new ArgumentNullException("agent");
                }

                Collection<VaultSettings> vaultSettingsList;
                try
                {
                    // A null agentAccess is not checked separately; the resulting exception is
                    // caught below and wrapped like any other load failure.
                    vaultSettingsList = agentAccess.LoadVaultList();
                }
                catch (Exception vaultLoadException)
                {
                    // The original exception is kept as the inner exception with reason
                    // LoadVaultListFailed.
                    throw new VaultCollectionBusinessException(VaultCollectionBusinessException.ReasonType.LoadVaultListFailed,
                        vaultLoadException);
                }

                VaultCollection loadedVaultCollection = new VaultCollection(agent);
                // The order of the settings is kept: three entries give three vaults at indexes 0
                // to 2, and an empty list gives an empty collection.
                foreach (VaultSettings vaultSettings in vaultSettingsList)
                {
                    Vault vault = new Vault(vaultSettings, agent);
                    loadedVaultCollection.Add(vault);
                }

                return loadedVaultCollection;
            }
        }
        #endregion
    }
}
