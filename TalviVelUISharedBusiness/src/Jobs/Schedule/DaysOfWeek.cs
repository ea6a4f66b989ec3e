/*
 * Holds a set of selected weekdays as a list of DayOfWeek values and converts it to and from the
 * seven-character '1'/'0' string used by the SOAP schedule. Position i in that string is the
 * DayOfWeek with value i, starting with Sunday. The string constructor and ToSoapObject are
 * inverses, and equality and hashing depend only on which days are selected, not on list order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// Set of days of week when the cycle is executed
    /// </summary>
    [Serializable]
    public class DaysOfWeek : BusinessObject
    {
        /// <summary>
        /// A shared instance with all seven days selected; its public indexer can change it, and
        /// any change would be seen by every user of Daily.
        /// </summary>
        public static readonly DaysOfWeek Daily = new DaysOfWeek("1111111");

        private List<DayOfWeek> selectedDays;

        /// <summary>
        /// Default constructor
        /// </summary>
        public DaysOfWeek()
        {
            selectedDays = new List<DayOfWeek>();
        }

        internal DaysOfWeek(string daysOfWeek)
        {
            if (daysOfWeek == null)
            {
                throw new ArgumentNullException("daysOfWeek cannot be null");
            }
            if (daysOfWeek.Length != 7)
            {
                throw new ArgumentException("daysOfWeek must have a length of 7");
            }

            selectedDays = new List<DayOfWeek>();

            // Example: "0100010" selects Monday and Friday; any character other than '0' or '1'
            // throws.
            for (int i = 0; i < daysOfWeek.Length; i++)
            {
                bool val;

                if (daysOfWeek[i] == '1')
                {
                    val = true;
                }
                else if (daysOfWeek[i] == '0')
                {
                    val = false;
                }
                else
                {
                    throw new ArgumentException("Invalid input string");
                }

                if (val)
                {
                    DayOfWeek day = (DayOfWeek)i;
                    selectedDays.Add(day);
                }
            }
        }

        /// <summary>
        /// Builds its own list by querying other day by day, so later changes to either object
        /// don't affect the other.
        /// </summary>
        internal DaysOfWeek(DaysOfWeek other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other", "other cannot be null");
            }

            selectedDays = new List<DayOfWeek>();

            foreach (DayOfWeek dow in Enum.GetValues(typeof(DayOfWeek)))
            {
                if (other[dow])
                {
                    selectedDays.Add(dow);
                }
            }
        }

        /// <summary>
        /// Indexer method
        /// </summary>
        /// <param name="day">DayOfWeek item</param>
        /// <returns>True or False depending if the given day is selected</returns>
        public bool this[DayOfWeek day]
        {
            get
            {
                return selectedDays.Contains(day);
            }
            set
            {
                // Adding first checks for an existing entry, so this setter never puts a day in
                // the list twice.
                if (value)
                {
                    if (!selectedDays.Contains(day))
                    {
                        selectedDays.Add(day);
                    }
                }
                else
                {
                    selectedDays.Remove(day);
                }

                this.NotifyPropertyChanged("");
            }
        }

        /// <summary>
        /// List of all selected days
        /// </summary>
        public List<DayOfWeek> SelectedDays
        {
            // Returns the live list, so callers that add to it directly skip the duplicate check
            // and the change notification.
            get { return this.selectedDays; }
        }

        /// <summary>
        /// Select the set of all the days in DaysOfWeek struct
        /// </summary>
        public void SelectAll()
        {
            // Goes through the indexer, so days already selected aren't duplicated and a
            // notification is raised for each day.
            foreach (DayOfWeek dow in Enum.GetValues(typeof(DayOfWeek)))
            {
                this[dow] = true;
            }
        }


        /// <summary>
        /// Deselects all the days
        /// </summary>
        public void Clear()
        {
            selectedDays.Clear();
        }

        /// <summary>
        /// Converts a collection of DayOfWeek items into string
        /// </summary>
        /// <returns>Concatenated string</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            // Days appear in the order they were selected; for example, selecting Friday and then
            // Monday gives "Friday Monday".
            foreach (DayOfWeek day in selectedDays)
            {
                if (sb.Length > 0)
                {
                    sb.Append(" ");
                }
                sb.Append(day.ToString());
            }

            return sb.ToString();
        }

        internal string ToSoapObject()
        {
            // The empty case returns the same string the loop would build. The loop walks from
            // Sunday to Saturday, so Monday and Friday give "0100010".
            if (selectedDays.Count == 0)
            {
                return "0000000";
            }
            else
            {
                Array days = Enum.GetValues(typeof(DayOfWeek));
                StringBuilder sb = new StringBuilder(days.Length);

                foreach (DayOfWeek day in days)
                {
                    sb.Append(this[day] ? '1' : '0');
                }

                return sb.ToString();
            }
        }

        public override bool Equals(object obj)
        {
            DaysOfWeek other = obj as DaysOfWeek;

            if (other == null)
            {
                return false;
            }

            // Compares day by day, so two sets built in different orders, or one holding a
            // duplicate, are still equal.
            foreach (DayOfWeek dow in Enum.GetValues(typeof(DayOfWeek)))
            {
                if (this[dow] != other[dow])
                {
                    return false;
                }
            }

            return true;
        }

        public static bool operator ==(DaysOfWeek a, DaysOfWeek b)
        {
            if (object.ReferenceEquals(a, b))
            {
                return true;
            }
            if ((object)a == null || (object)b == null)
            {
                return false;
            }
            return a.Equals((object)b);
        }

        public static bool operator !=(DaysOfWeek a, DaysOfWeek b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // Based on which days are selected, not on the list instance or its order.
            int hash = 0;
            // Sets bit n for the DayOfWeek with value n; for example, Monday and Friday give 2 |
            // 32 = 34, so equal sets always hash alike.
            foreach (DayOfWeek day in selectedDays)
            {
                hash |= 1 << (int)day;
            }
            return hash;
        }
    }
}
