/*
 * A safeset's unsigned id, size and optional modification time.
 */
using System;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class SafesetDto
    {
        public uint Id { get; set; }
        public long Size { get; set; }
        public DateTime? ModificationTime { get; set; }
    }
}
