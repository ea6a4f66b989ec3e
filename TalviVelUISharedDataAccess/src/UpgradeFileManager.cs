/*
 * Manages agent upgrade files on a network share whose UNC path and credentials come from the site
 * management database. Each public operation first connects to that share through NetUseAdd and
 * then works on files under its active and inactive subfolders. A finally block then drops the
 * connection with a forced NetUseDel, so the share is released even when the file work throws.
 * Files enter the inactive folder through CreateDeactivatedUpgrade and are moved between the two
 * folders by SetAgentUpgradeState.
 */
using System;
using System.ComponentModel;
using System.IO;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess
{
   public class UpgradeFileManager : IUpgradeFileManager
   {
      /// <summary>
      /// Gets or sets a value indicating the folder name where the agent upgrades will be stored when active.
      /// Also used as the URL path for downloading the agent.
      /// </summary>
      public static string ActiveFolderName = "active";

      /// <summary>
      /// Gets or sets a value indicating the name of the agent upgrade subfolder where the files will be stored 
      /// when manually removed from active for testing purposes.
      /// </summary>
      public static string DeactivatedFolderName = "inactive";

      /// <summary>
      /// These are the values passed to NetUseAdd and NetUseDel: the info level that selects the
      /// USE_INFO_2 layout, its disk-device assignment type, the forced-disconnect flag, and the
      /// success status that the NetUseAdd result is compared against.
      /// </summary>
      private const uint ForceDisconnect = 2u;
      private const uint UseDiskDevice = 0u;
      private const uint UseInfoLevel2 = 2u;
      private const uint NoError = 0u;

      private readonly ISiteManagementDatabase siteManagementDb;

      /// <summary>
      /// Queries the database on every read. Callers that must disconnect the same path they worked
      /// on therefore read it once into a local variable.
      /// </summary>
      private FileHostUncLocationDataDto FileHostUncLocationDataDto
      {
         get
         {
            return siteManagementDb.GetFileHostUncLocationData(); 
         }
      }

      public UpgradeFileManager(ISiteManagementDatabase siteManagementDb)
      {
         this.siteManagementDb = siteManagementDb;
      }

      public string CreateDeactivatedUpgrade(string filename, byte[] fileBytes)
      {
         // Connecting happens before the try block. If NetUseAdd throws, the finally disconnect
         // does not run for a connection that was never made.
         this.EstablishSecurityContextToShare();
         string path = FileHostUncLocationDataDto.FileHostUncLocation;

         try
         {
            string inactivelyBasePath = Path.Combine(path, DeactivatedFolderName);
            if (!Directory.Exists(inactivelyBasePath))
            {
               Directory.CreateDirectory(inactivelyBasePath);
            }

            string fullPath = Path.Combine(inactivelyBasePath, filename);
            // An existing file is never overwritten. Instead, the method throws
            // InvalidOperationException with the full path, and the finally block still
            // disconnects.
            if (!File.Exists(fullPath))
            {
               File.WriteAllBytes(fullPath, fileBytes);
               return fullPath;
            }

            throw new InvalidOperationException("File already exists: " + fullPath);
         }
         finally
         {
            NativeMethods.NetUseDel(null, path, ForceDisconnect);
         }
      }

      public void DeleteDeactivatedUpgrade(string fullPath)
      {
         this.DeleteDeactivatedUpgrade(fullPath, true);
      }

      public void TryDeleteDeactivatedUpgrade(string fullPath)
      {
         this.DeleteDeactivatedUpgrade(fullPath, false);
      }

      /// <summary>
      /// throwIfFileNotExists separates the strict public delete, which throws ArgumentException
      /// for a missing file, from the Try variant, which returns quietly.
      /// </summary>
      private void DeleteDeactivatedUpgrade(string fullPath, bool throwIfFileNotExists)
      {
         this.EstablishSecurityContextToShare();

         try
         {
            if (!File.Exists(fullPath))
            {
               if (throwIfFileNotExists)
               {
                  throw new ArgumentException("Tried to delete failed upgrade kit $" + fullPath + " but it doesn't exist.");
               }

               return;
            }

            File.Delete(fullPath);
         }
         finally
         {
            // The location is read from the database again here rather than reused from a local
            // variable.
            NativeMethods.NetUseDel(null, FileHostUncLocationDataDto.FileHostUncLocation, ForceDisconnect);
         }
      }

      public void SetAgentUpgradeState(string filename, bool active)
      {
         this.EstablishSecurityContextToShare();
         string path = FileHostUncLocationDataDto.FileHostUncLocation;

         try
         {
            string activeFolder = Path.Combine(path, ActiveFolderName);
            string inactiveFolder = Path.Combine(path, DeactivatedFolderName);

            // The direction follows active: true moves inactive\filename to active\filename, and
            // false moves active\filename back to inactive\filename.
            string sourcePath = active ? Path.Combine(inactiveFolder, filename) : Path.Combine(activeFolder, filename);

            string destinationPath = active ? Path.Combine(activeFolder, filename) : Path.Combine(inactiveFolder, filename);

            // Four cases follow. If neither file is present, UpgradeFileNotFound is thrown. If
            // only the destination is present, there is nothing to do. If both are present, the
            // destination is deleted and then the move proceeds. If only the source is present, it
            // is a plain move.
            if (!File.Exists(destinationPath) && !File.Exists(sourcePath)) // If neither file exists then throw an exception
            {
               // We might be deactivating because of a failed/interrupted import/copy
               throw new DataAccessException(DataAccessException.ReasonType.UpgradeFileNotFound);
            }

            if (!File.Exists(sourcePath) && File.Exists(destinationPath))
            {
               // Upgrade is already in the correct folder - nothing to do
               return;
            }

            if (File.Exists(sourcePath) && File.Exists(destinationPath))
            {
               // Upgrade is in the source and destination folder
               // Delete one that is to be move so we can overwrite
               File.Delete(destinationPath);
            }

            // The destination folder may not exist yet, for example the active folder before any
            // upgrade has been activated.
            if (!Directory.Exists(Path.GetDirectoryName(destinationPath)))
            {
               Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));
            }
            
            // File.Move does not overwrite an existing file, which is why a destination copy is
            // deleted above.
            File.Move(sourcePath, destinationPath);
         }
         finally
         {
            NativeMethods.NetUseDel(null, path, ForceDisconnect);
         }
      }

      /// <summary>
      /// Connects to the share named in the database with its stored credentials so that the file
      /// calls which follow can reach it.
      /// </summary>
      private void EstablishSecurityContextToShare()
      {
         FileHostUncLocationDataDto fileHostUncLocationInfo = siteManagementDb.GetFileHostUncLocationData();
         string username = string.Empty;
         string domain = string.Empty;

         string[] splitUserName = fileHostUncLocationInfo.FileHostUncLocationUsername.Split(new[] { @"\" }, StringSplitOptions.None);
         if (splitUserName.Length == 1)
         {
            username = fileHostUncLocationInfo.FileHostUncLocationUsername;
         }
         else if (splitUserName.Length > 1)
         {
            domain = splitUserName[0];
            username = splitUserName[1];
         }

         // ui2_local is null, so the share is connected without assigning a local drive letter.
         var useinfo = new NativeMethods.USE_INFO_2
            {
               ui2_asg_type = UseDiskDevice,
               ui2_domainname = domain,
               ui2_local = null,
               ui2_password = fileHostUncLocationInfo.FileHostUncLocationPassword,
               ui2_remote = fileHostUncLocationInfo.FileHostUncLocation,
               ui2_username = username
            };

         uint parameterErrorIndex;
         // Any status other than NoError becomes a Win32Exception carrying that code, and the
         // caller's file work never starts.
         uint result = NativeMethods.NetUseAdd(null, UseInfoLevel2, ref useinfo, out parameterErrorIndex);
         if (result != NoError)
         {
            throw new Win32Exception((int)result);
         }
      }
   }
}
