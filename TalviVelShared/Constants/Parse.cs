namespace TalviVel.Shared.Constants
{
    using System;

    /// <summary>
    /// Reads the agent's VSS sync text; text that names no member gives Undefined.
    /// </summary>
    public static class Parse
    {
        public static HyperVVSSSyncType HyperVVSSSyncType(string value)
        {
            HyperVVSSSyncType result;
            return Enum.TryParse(value, true, out result) ? result : Constants.HyperVVSSSyncType.Undefined;
        }

        public static vCenterVSSSyncType vCenterVSSSyncType(string value)
        {
            vCenterVSSSyncType result;
            return Enum.TryParse(value, true, out result) ? result : Constants.vCenterVSSSyncType.Undefined;
        }
    }
}
