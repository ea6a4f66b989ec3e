/*
 * Plain data holder for one file found by a job search, with its safeset, job, location, size,
 * dates and encryption flag.
 */
using System;

namespace TalviVel.UI.Shared.Business.Jobs.Search {
    public class UNCJobSearchSafesetEntry {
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
