using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// Days of month to backup
    /// </summary>
    [Serializable]
    public class DaysOfMonth : BusinessObject
    {
        bool _isLastSelected;
        List<int> _selectedDays;

        /// <summary>
        /// 31 zeros, one for each day of the month.
        /// </summary>
        internal const string NoDaysOfMonthSelected = "0000000000000000000000000000000";

        /// <summary>
        /// List of all the days of the month, isLastSelected is set to false
        /// </summary>
        /// <returns>Instance of DaysOfMonth struct, isLastSelected is false</returns>
        public DaysOfMonth()
        {
            _selectedDays = new List<int>();
            _isLastSelected = false;
        }

        /// <summary>
        /// List of all the days of the month
        /// </summary>
        /// <param name="selectedDays">Collection of selected days</param>
        /// <param name="isLastSelected">Set to true if the last day of the month is selected</param>
        /// <returns>Instance of DaysOfMonth struct</returns>
        internal DaysOfMonth(List<int> selectedDays, bool isLastSelected) : this()
        {
            // Keeps the caller's list by reference, so later changes to either side are shared.
            _selectedDays = selectedDays;
            _isLastSelected = isLastSelected;
        }
        
        internal DaysOfMonth(DaysOfMonth daysOfMonth) : this()
        {
            // Shares the source's list; this is not a copy.
            _selectedDays = daysOfMonth.SelectedDays;
            _isLastSelected = daysOfMonth.IsLastSelected;
        }

        /// <summary>
        /// List of all the days of the month
        /// </summary>
        /// <param name="daysOfMonth">string of the format 1111111111111111111111111111111 with 1's for each day of month to back up</param>
        /// <param name="isLastSelected">Set to true if the last day of the month is selected</param>
        /// <returns>Instance of DaysOfMonth struct</returns>
        internal DaysOfMonth(string daysOfMonth, bool isLastSelected) : this()
        {
            if (daysOfMonth == null)
            {
                throw new ArgumentNullException("daysOfMonth cannot be null");
            }
            // Exactly 31 characters, each '0' or '1'; position i represents day i+1. For example,
            // "1" followed by 30 zeros selects day 1.
            if (daysOfMonth.Length != 31)
            {
                throw new ArgumentException("daysOfMonth must have a length of 31");
            }

            // The last-day flag is kept separate from the 31 characters and is not encoded in
            // them.
            _isLastSelected = isLastSelected;

            for (int i = 0; i < daysOfMonth.Length; i++)
            {
                if (daysOfMonth[i] == '1')
                {
                    _selectedDays.Add(i + 1);
                }
                else if (daysOfMonth[i] != '0')
                {
                    throw new ArgumentException("Invalid input string");
                }
            }
        }

        internal string ToSoapObject()
        {
            string daysOfMonth = null;

            if (_selectedDays != null)
            {
                // Days outside 1 to 31 in the list are dropped from the output string.
                int daysOfMonthMaxLen = 31;
                StringBuilder daysCount = new StringBuilder(daysOfMonthMaxLen); // 0b 31 1's

                for (int i = 0; i < daysOfMonthMaxLen; i++)
                {
                    // Position i represents day i+1, for example a list of {1, 31} gives "1"
                    // followed by 29 zeros and then "1".
                    if (_selectedDays.Contains(i + 1))
                    {
                        daysCount.Append("1");
                    }
                    else
                    {
                        daysCount.Append("0");
                    }
                }

                daysOfMonth = daysCount.ToString();
            }
            else
            {
                // With no list, all 31 days are treated as not selected.
                daysOfMonth = NoDaysOfMonthSelected;
            }

            return daysOfMonth;
        }

        /// <summary>
        /// List of all selected days of month
        /// </summary>
        public List<int> SelectedDays
        {
            get
            {
                return _selectedDays;
            }
        }
        /// <summary>
        /// Last day of month selected or not
        /// </summary>
        public bool IsLastSelected
        {
            get
            {
                return _isLastSelected;
            }
            set
            {
                _isLastSelected = value;
            }
        }
        public override bool Equals(object obj)
        {
            DaysOfMonth other = obj as DaysOfMonth;

            if (other == null)
            {
                return false;
            }

            // Compares the selected days only; IsLastSelected is not included.
            return other.SelectedDays.All(s => SelectedDays.Contains(s))
                && SelectedDays.All(s => other.SelectedDays.Contains(s));
        }

        public static bool operator ==(DaysOfMonth a, DaysOfMonth b)
        {
            // Reference equality covers two nulls; a single null returns false.
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            if ((object)a == null || (object)b == null)
            {
                return false;
            }
            return a.Equals((object) b);
        }

        public static bool operator !=(DaysOfMonth a, DaysOfMonth b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // Based on the distinct selected days, independent of their order.
            int hash = 0;
            foreach (int day in _selectedDays.Distinct())
            {
                hash ^= day.GetHashCode();
            }
            return hash;
        }
    }
}
