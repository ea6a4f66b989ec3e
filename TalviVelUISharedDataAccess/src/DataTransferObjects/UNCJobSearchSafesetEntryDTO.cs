/*
 * One file found by a UNC job search. It gives the safeset id, the owning job, the file name and
 * path, size, modified and backup dates, and whether the safeset is encrypted.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class UNCJobSearchSafesetEntryDto
    {
        public uint Id { get; set; }
        public string JobId { get; set; }
        public string JobName { get; set; }
        public string Filename { get; set; }
        public string FilePath { get; set; }
        public long Size { get; set; }
        public DateTime ModifiedDate { get; set; }
        public DateTime BackupDate { get; set; }
        public bool SafesetEncrypted { get; set; }
    }
}
