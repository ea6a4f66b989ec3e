/*
 * Holds a database version as three unsigned parts, major, minor and patch, which the constructor
 * sets together.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class DatabaseVersionDto
    {
        public uint Major { get; set; }
        public uint Minor { get; set; }
        public uint Patch { get; set; }

        public DatabaseVersionDto(uint major, uint minor, uint patch)
        {
            this.Major = major;
            this.Minor = minor;
            this.Patch = patch;
        }
    }
}
