/*
 * Groups a UNC file-host location with the username and password stored alongside it.
 */
namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class FileHostUncLocationDataDto
    {
        public string FileHostUncLocation { get; set; }

        public string FileHostUncLocationUsername { get; set; }

        public string FileHostUncLocationPassword { get; set; }
    }
}
