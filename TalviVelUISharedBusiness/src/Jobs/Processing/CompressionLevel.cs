using TalviVel.Shared.Constants;
using System;

namespace TalviVel.UI.Shared.Business.Jobs.Processing {
    /// <summary>
    /// Wraps the compression level of a job; a level the enum does not know keeps its original
    /// string and a null parsed value.
    /// </summary>
    [Serializable]
    public class CompressionLevel : EnumeratedType {
        public static readonly CompressionLevel Faster = new CompressionLevel(CompressionLevelType.Faster);
        public static readonly CompressionLevel Smaller = new CompressionLevel(CompressionLevelType.Smaller);
        public static readonly CompressionLevel Maximum = new CompressionLevel(CompressionLevelType.Maximum);

        public CompressionLevel(CompressionLevelType compressionLevelType) :
            base(compressionLevelType, compressionLevelType.ToString()) {
        }

        internal CompressionLevel(string value) :
            base(GetCompressionLevelFromString(value), value) {
        }

        static private object GetCompressionLevelFromString(string value) {
            try {
                return (CompressionLevelType)Enum.Parse(typeof(CompressionLevelType), value);
            } catch {
                return null;
            }
        }
    }
}
