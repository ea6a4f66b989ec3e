using System;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// Provides method(s) used to verify the validity of the custom scheduling property
    /// </summary>
    public class CustomScheduleCycleValidator
    {
        private const string last = "Last";

        /// <summary>
        /// Validates the given custom scheduling string and returns true if the string reflects accurate scheduling options.
        /// </summary>
        /// <param name="customScheduleCycle">String representing the users custom scheduling needs</param>
        /// <returns>True if string is valid, false otherwise (including empty strings)</returns>
        public static bool ValidateData(string customScheduleCycle)
        {
            // Each check below runs only while all earlier checks have passed, so the later fields
            // are read only after a successful split.
            bool returnVal = true;

            string[] array = customScheduleCycle.Split(new char[] { '/' });

            string minutes = null;
            string hours = null;
            string dayOfMonth = null;
            string month = null;
            string dayOfWeek = null;

            if (returnVal && array.Length != 5)
            {
                returnVal = false;
            }
            else
            {
                minutes = array[0];
                hours = array[1];
                dayOfMonth = array[2];
                month = array[3];
                dayOfWeek = array[4];
            }

            if (returnVal && !ValidateScheduleElement(0, 59, minutes))
            {
                returnVal = false;
            }

            if (returnVal && !ValidateScheduleElement(0, 23, hours))
            {
                returnVal = false;
            }

            // Last day of the month is special
            if (returnVal && dayOfMonth.IndexOf("32") != -1)
            {
                returnVal = false;
            }

            if (returnVal)
            {
                // "Last", "LAST" and "last" become 32, so that the range check accepts them; other
                // casings stay and fail the later parse.
                dayOfMonth = dayOfMonth.Replace(last, "32");
                dayOfMonth = dayOfMonth.Replace(last.ToUpper(), "32");
                dayOfMonth = dayOfMonth.Replace(last.ToLower(), "32");
            }

            // Day 32 here means "Last" after the replacement above.
            if (returnVal && !ValidateScheduleElement(1, 32, dayOfMonth))
            {
                returnVal = false;
            }

            if (returnVal && !ValidateScheduleElement(1, 12, month))
            {
                returnVal = false;
            }

            // Day of week runs from 0 to 6.
            if (returnVal && !ValidateScheduleElement(0, 6, dayOfWeek))
            {
                returnVal = false;
            }

            return returnVal;
        }

        private static bool ValidateScheduleElement(int min, int max, string piece)
        {
            // A wildcard accepts any value for that field.
            if (piece.Trim() == "*")
            {
                return true;
            }

            try
            {
                // A range needs exactly two parts with the start strictly lower than the end, so
                // "5-5" fails. A value that does not fit in a short throws OverflowException,
                // which counts as invalid.
                string[] values = piece.Split(new char[] { '-' });

                if (values.Length == 2)
                {
                    // Check whether the first value of a range is lower than the second one.
                    if (Convert.ToInt16(values[0]) >= Convert.ToInt16(values[1]))
                    {
                        return false;
                    }

                    return ValidateRange(min, max, values[0]) && ValidateRange(min, max, values[1]);
                }
                else if (values.Length > 2)
                {
                    return false;
                }

                // A comma list is reached only when there is no hyphen, so ranges cannot be mixed
                // into lists.
                values = piece.Split(',');

                if (values.Length > 1)
                {
                    foreach (string s in values)
                    {
                        if (!ValidateRange(min, max, s))
                        {
                            return false;
                        }
                    }

                    return true;
                }
            }
            catch (FormatException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }

            // A single value, with no comma and no hyphen.
            return ValidateRange(min, max, piece);
        }

        private static bool ValidateRange(int minimum, int maximum, string input)
        {
            try
            {
                // Any parse failure, including empty input, overflow or whitespace-only input,
                // counts as invalid.
                int val = Convert.ToInt32(input);
                if (val >= minimum && val <= maximum)
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
