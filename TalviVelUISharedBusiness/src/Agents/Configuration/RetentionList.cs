/*
 * Holds an ordered list of agent retentions and exposes them only for reading and enumeration. Add
 * is the checked way in: it gives a missing id the next free number, then collects duplicate-name,
 * count-limit and per-retention validation errors into one context and throws them together. The
 * list converts from and to SOAP RetentionSettings arrays. Loading from SOAP skips Add, so loaded
 * entries are neither validated nor counted against the limit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using SoapAgentApi = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Agents.Configuration
{
    [Serializable]
    public class RetentionList : BusinessObject, IEnumerable<Retention>
    {
        /// <summary>
        /// Caps the entries allowed through Add and also bounds the numeric ids handed out.
        /// </summary>
        private const int MaxRetentionCount = 10;

        private readonly List<Retention> retentionList;

        #region Constructors

        internal RetentionList(SoapAgentApi.RetentionSettings[] retentions)
        {
            this.retentionList = new List<Retention>();
            // A null array gives an empty list.
            this.LoadRetentions(retentions);
        }

        private void LoadRetentions(SoapAgentApi.RetentionSettings[] retentions)
        {
            if (retentions != null)
            {
                foreach (SoapAgentApi.RetentionSettings ret in retentions)
                {
                    this.retentionList.Add(new Retention(ret));
                }
            }
        }

        #endregion

        internal SoapAgentApi.RetentionSettings[] ToSoapObject()
        {
            var temp = new List<SoapAgentApi.RetentionSettings>();

            foreach(Retention ret in this.retentionList)
            {
                temp.Add(ret.ToSoapObject());
            }

            return temp.ToArray();
        }

        public RetentionList()
        {
            this.retentionList = new List<Retention>();
        }

        #region Indexer

        public Retention this[int index]
        {
            get => this.retentionList[index];
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stops at the first item that throws, and items added before it stay in the list.
        /// </summary>
        public void AddRange(IEnumerable<Retention> retentions)
        {
            foreach (var item in retentions)
            {
                this.Add(item);
            }
        }

        public void Add(Retention retention)
        {
            if (string.IsNullOrEmpty(retention.AgentRetentionId))
            {
                // The id is assigned before validation, so a retention that is then rejected still
                // carries the new id.
                retention.AgentRetentionId = this.getNextAvailableRetentionId();
            }

            var context = new ValidationContext();

            // The name comparison ignores case, so "Daily" clashes with an existing "DAILY".
            if (this.Contains(retention.Name))
            {
                context.AddValidationError(ValidationErrorReason.RetentionNameMustBeUnique, () => retention.Name);
            }

            // Checked before inserting: the tenth item is added when Count is 9, and the eleventh
            // is refused.
            if (this.retentionList.Count >= MaxRetentionCount)
            {
                context.AddValidationError(ValidationErrorReason.RetentionMaximumCountExceeded, () => retention.Name);
            }

            retention.Validate(context);
            context.ThrowIfErrors();

            this.retentionList.Add(retention);
        }

        public int Count
        {
            get => this.retentionList.Count;
        }

        public bool ContainsAny(IEnumerable<string> retentionNames)
        {
            return retentionNames.Any(name => this.Contains(name));
        }

        public bool Contains(string retentionName)
        {
            // A null name gives false.
            return retentionName != null && this.retentionList.Any(retentionItem => retentionName.Equals(retentionItem.Name, StringComparison.InvariantCultureIgnoreCase));
        }

        internal void RemoveById(string id)
        {
            // Removes only the first retention with a matching id.
            var toRemove = this.retentionList.Find(r => r.AgentRetentionId == id);
            if (toRemove != null)
            {
                this.retentionList.Remove(toRemove);
            }
        }

        #endregion

        #region IEnumerable Members
        public IEnumerator<Retention> GetEnumerator()
        {
            return new ReadOnlyCollection<Retention>(this.retentionList).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion

        #region Private Methods:
        /// <summary>
        /// With ids "0","1","4", the maximum is 4, so the next id is "5". Once the maximum is "9",
        /// it becomes 10, wraps, and the lowest unused id from 0 is searched. If any id is not
        /// numeric, Convert throws and the catch sends control to the same search.
        /// </summary>
        private string getNextAvailableRetentionId()
        {
            var newRetentionId = 0;

            // get the highest number
            if (this.retentionList.Count > 0)
            {
                try
                {
                    newRetentionId = this.retentionList.Max(r => Convert.ToInt32(r.AgentRetentionId));
                    newRetentionId++;
                }
                catch
                {
                    newRetentionId = MaxRetentionCount;  //search below for the lowest id not yet used
                }
            }

            // if the set ids wrap around, start with 0
            if (newRetentionId >= MaxRetentionCount)
            {
                newRetentionId = 0;   // allow agent to use 0 value
                while (this.retentionList.Exists(r => r.AgentRetentionId == newRetentionId.ToString()))
                {
                    newRetentionId++;
                }
            }

            return newRetentionId.ToString();
        }

        #endregion
        internal static Retention CreateRetention()
        {
            return Retention.CreateRetention();
        }
    }
}
