/*
 * Holds one preference as a name and a string value.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class PreferenceDto
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
