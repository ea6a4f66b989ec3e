/*
 * Wraps an agent dataset record as an editable business object that can be saved, removed and
 * rolled back. It keeps the SOAP record it was built from and two criteria wrappers for the
 * include and exclude selections. Edits go to those wrappers. ToSoapObject merges them back into a
 * fresh SOAP object. Save and Remove go through the agent and turn agent failures into
 * DatasetBusinessException. TakeSnapshot stores a deep copy of the current state, and
 * RevertToSnapshot restores that copy.
 */
using System;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.Shared;

namespace TalviVel.UI.Shared.Business.Datasets
{
	/// <summary>
	/// The Dataset class contains all the data for a Dataset, 
	/// including Datasets identifier.
	/// </summary>
    public class Dataset : DatasetSummary, ISnapshotable
    {
        /// <summary>
        /// SOAP record the dataset was loaded from. ToSoapObject uses it only as a template; its
        /// info, include and exclude parts are replaced by the current state.
        /// </summary>
        private TalviVel.Shared.AgentAPI.SOAP.Dataset soapDatasetObject;
        private DatasetIncludeCriteria datasetIncludeCriteria;
        private DatasetExcludeCriteria datasetExcludeCriteria;
        private IDesktopAgentInternal agent;
        /// <summary>
        /// Value held between saves. It is passed by ref to SaveExistingDataset so the agent can
        /// replace it, and it is set from SaveNewDataset on a first save.
        /// </summary>
        private string signature;

        /// <summary>
        /// Copy made by TakeSnapshot. It is null when no snapshot is pending.
        /// </summary>
        private Dataset snapshot;

        #region Constructors  

        /// <summary>
        /// Builds from a record already known to the agent. The signature and agent are required.
        /// The include and exclude selections are wrapped at once so later edits go through the
        /// criteria objects.
        /// </summary>
        internal Dataset(TalviVel.Shared.AgentAPI.SOAP.Dataset dataset, string signature, IDesktopAgentInternal agent)
            : base(dataset.info)
        {
            if (signature == null)
            {
                throw new ArgumentNullException("signature");
            }

            if (agent == null)
            {
                throw new ArgumentNullException("agent");
            }
            this.soapDatasetObject = dataset;
            this.agent = agent;
            this.signature = signature;
            this.datasetIncludeCriteria = new DatasetIncludeCriteria(dataset.include);
            this.datasetExcludeCriteria = new DatasetExcludeCriteria(dataset.exclude);
        }

        /// <summary>
        /// Builds an empty, unsaved dataset. The selection modes are fixed to INCLUDE and EXCLUDE
        /// here because ToSoapObject clones this object as its template. The signature starts as an
        /// empty string until the first Save supplies one.
        /// </summary>
        internal Dataset(IDesktopAgentInternal agent)
        {
            this.soapDatasetObject = new TalviVel.Shared.AgentAPI.SOAP.Dataset();
            this.soapDatasetObject.info = new TalviVel.Shared.AgentAPI.SOAP.DatasetSummary();
            this.soapDatasetObject.include = new DatasetSelections();
            this.soapDatasetObject.include.SelectionMode = DatasetSelectionMode.INCLUDE;
            this.soapDatasetObject.exclude = new DatasetSelections();
            this.soapDatasetObject.exclude.SelectionMode = DatasetSelectionMode.EXCLUDE;
            this.agent = agent;
            this.signature = String.Empty;
            this.datasetIncludeCriteria = new DatasetIncludeCriteria();
            this.datasetExcludeCriteria = new DatasetExcludeCriteria();
            this.snapshot = null;
        }

        /// <summary>
        /// Deep copy used for snapshots. The SOAP record is cloned and the criteria are copied
        /// through their own copy constructors, so later edits to the original do not reach this
        /// copy. The agent is shared, and snapshot is left null so snapshots never nest.
        /// </summary>
        internal Dataset(Dataset other) : base(other)
        {
            soapDatasetObject = Cloner.Clone(other.soapDatasetObject);
            this.datasetIncludeCriteria = new DatasetIncludeCriteria(other.datasetIncludeCriteria);
            this.datasetExcludeCriteria = new DatasetExcludeCriteria(other.datasetExcludeCriteria);
            this.signature = other.signature;
            this.agent = other.agent;
            this.snapshot = null;
        }
        
        #endregion


        #region Public Properities

        /// <summary>
        /// Gets the list of folder that are to be included in a backup request
        /// </summary>
        /// <value>The include folder collection.</value>
        public DatasetIncludeCriteria Includes
        {
            get { return this.datasetIncludeCriteria; }
        }

        /// <summary>
        /// Gets the list of folder that are to be explicitally excluded in a backup request.
        /// </summary>
        /// <value>The exclude folder collection.</value>
        public DatasetExcludeCriteria Excludes
        {
            get { return this.datasetExcludeCriteria; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Save this Dataset
        /// </summary>
        public void Save()
        {
            try
            {
                // With no reference the dataset is treated as new. The agent returns the new id
                // and signature, and both are stored so the next Save takes the existing-dataset
                // branch.
                if (this.datasetReference == null) //1st time save
                {
                    string newId, newSignature;
                    agent.SaveNewDataset(this, out newId, out newSignature);
                    this.datasetReference = new DatasetReference(newId);
                    this.signature = newSignature;
                }
                else // already have an id, just save
                {
                    agent.SaveExistingDataset(this, ref this.signature);
                }
            }
            catch (BamsException ex)
            {
                // Only BamsException is translated; its localized text becomes the message
                // argument of the business exception. Any other exception passes through
                // unchanged.
                throw new DatasetBusinessException(DatasetBusinessException.ReasonType.UnableToSaveDataset, ex.ToLocalizedString(), ex);
            }
        }

        /// <summary>
        /// Removes this Dataset
        /// </summary>
        public void Remove()
        {
            try
            {
                agent.RemoveDataset(this.DatasetReference.Id);
            }
            catch (BamsException ex)
            {
                throw new DatasetBusinessException(DatasetBusinessException.ReasonType.UnableToRemoveDataset, ex.ToLocalizedString(), ex);
            }
        }

        /// <summary>
        /// return the soap object, includes extensions, don't call often
        /// </summary>
        /// <returns></returns>
        public TalviVel.Shared.AgentAPI.SOAP.Dataset ToSoapObject()
        {
            // Cloning first keeps any fields of the SOAP record that this class does not model.
            // The three overwritten parts then reflect the current edits.
            TalviVel.Shared.AgentAPI.SOAP.Dataset soapobject = Cloner.Clone(this.soapDatasetObject);
            soapobject.info = base.ToSoapObject();
            soapobject.include = this.datasetIncludeCriteria.ToSoapObject();
            soapobject.exclude = this.datasetExcludeCriteria.ToSoapObject();
            return soapobject;
        }

        public override void TakeSnapshot()
        {
            base.TakeSnapshot();

            // Base state is captured first, then this class's own fields are deep-copied through
            // the copy constructor.
            snapshot = new Dataset(this);
        }

        public override void ClearSnapshot()
        {
            base.ClearSnapshot();
            snapshot = null;
        }

        public override void RevertToSnapshot()
        {
            base.RevertToSnapshot();

            // Only the SOAP record and the two criteria are restored; the signature and agent keep
            // their current values. The snapshot's objects are adopted directly, which is harmless
            // because the snapshot is dropped right after.
            if (snapshot != null)
            {
                soapDatasetObject = snapshot.soapDatasetObject;
                datasetIncludeCriteria = snapshot.datasetIncludeCriteria;
                datasetExcludeCriteria = snapshot.datasetExcludeCriteria;

                snapshot = null;
            }
        }

        #endregion
    }
}
