using System.Collections.Generic;
using System.Management;

namespace TalviVel.UI.Shared.Utility.HardwareManagement.MassStorage
{
  /// <summary>
  /// Managers all mass storage devices on the client.
  /// </summary>
  public class MassStorageManager
  {
    /// <summary>
    /// Stays null until the first GetDiskDrives call, then is loaded once and reused, so drives
    /// attached later are not seen by this instance.
    /// </summary>
    private List<DiskDrive> diskDrives;
    
    private void LoadDiskDrives()
    {
      diskDrives = new List<DiskDrive>();

      using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive"))
      using (ManagementObjectCollection results = searcher.Get())
      {
        foreach (ManagementObject diskDrive in results)
        {
          diskDrives.Add(new DiskDrive(diskDrive));
        }
      }
    }

    /// <summary>
    /// Gets all disk drives with the selected media types.
    /// </summary>
    /// <param name="driveTypes">
    /// The types of drives to find. 
    /// Multiple types can be selected at once by performing a bitwise OR operation on the
    /// type enum types that you need.
    /// </param>
    /// <returns>A List of <see cref="DiskDrive"/> objects that match the input criterea.</returns>
    public List<DiskDrive> GetDiskDrives(DiskDriveMediaType driveTypes)
    {
      if (diskDrives == null)
        LoadDiskDrives();

      // Filtering runs only when the mask lacks at least one flag of All.
      if ((driveTypes & DiskDriveMediaType.All) != DiskDriveMediaType.All)
      {
        List<DiskDrive> drives = new List<DiskDrive>();

        foreach (DiskDrive drive in diskDrives)
        {
          // A drive is kept when all of its media flags lie within the mask. For example, mask 0x3
          // (Fixed|External) keeps MediaType 0x2 but drops 0x4.
          var mediumType = drive.MediaType & driveTypes;
          if (mediumType == drive.MediaType)
            drives.Add(drive);
        }
        return drives;
      }
      else
      {
        // Returns the cached list itself rather than a copy.
        return diskDrives;
      }
    }

  }
}
