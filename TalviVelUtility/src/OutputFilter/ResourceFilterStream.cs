using System;
using System.IO;
using System.Text;

namespace TalviVel.Utility.OutputFilter
{
    public class ResourceFilterStream : Stream
    {
        // Pattern Example: ##^Ok^@@
        private const string PATTERN_PREFIX = "##^";
        private const string PATTERN_SUFFIX = "^@@";

        private Stream innerStream;
        private ILocalResources localResources;
        private PatternBuffer patternBuffer;

        public ResourceFilterStream(Stream innerStream, ILocalResources localResources)
        {
            if (innerStream == null)
            {
                throw new ArgumentNullException("innerStream");
            }

            if (localResources == null)
            {
                throw new ArgumentNullException("localResources");
            }

            this.innerStream = innerStream;
            this.localResources = localResources;

            var patternPrefixBytes = Encoding.UTF8.GetBytes(PATTERN_PREFIX);
            var patternSuffixBytes = Encoding.UTF8.GetBytes(PATTERN_SUFFIX);
            patternBuffer = new PatternBuffer(patternPrefixBytes, patternSuffixBytes, localResources);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            var outputBuffer = new MemoryStream();

            for (var i = offset; i < offset + count; i++)
            {
                var value = buffer[i];

                WriteByte(value, outputBuffer);
            }

            innerStream.Write(outputBuffer.ToArray(), 0, (int) outputBuffer.Length);
        }

        private void WriteByte(byte value, Stream stream)
        {
            // There is no pattern present in the pattern buffer
            if (patternBuffer.Count == 0)
            {
                // The value does not look like a pattern prefix
                if (value != PATTERN_PREFIX[0])
                {
                    // Write the value directly to the output stream
                    stream.WriteByte(value);
                }
                else
                {
                    // Store the value because something might be a pattern
                    patternBuffer.Add(value);
                }
            }
            // A pattern might be present in the pattern buffer already
            else
            {
                // Store the value at the end of the pattern buffer
                patternBuffer.Add(value);

                // Try to find a pattern in the buffer
                if (patternBuffer.BeginsWithPatternPrefix)
                {
                    // If we find a complete pattern, replace the pattern and write it to the output stream
                    if (patternBuffer.ContainsCompletePattern)
                    {
                        var outputBuffer = patternBuffer.TranslatePattern();

                        // Write the replacement to the output stream, bypassing the pattern
                        stream.Write(outputBuffer, 0, outputBuffer.Length);

                        // Clear the pattern buffer
                        patternBuffer.Clear();
                    }
                    else
                    {
                        // Do nothing because we have most likely started collecting a pattern and we
                        // need more data in the pattern buffer to proceed
                    }
                }
                else
                {
                    // Since we haven't found a pattern prefix at the beginning of the buffer, we can write the buffer to output
                    stream.Write(patternBuffer.ToArray(), 0, patternBuffer.Count);
                    patternBuffer.Clear();
                }
            }
        }

        #region Stream Implemenation

        public override void WriteByte(byte value)
        {
            WriteByte(value, innerStream);
        }

        public override void Close()
        {
            Flush();
            localResources.Dispose();
            innerStream.Close();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            throw new NotImplementedException();
        }

        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotImplementedException();
        }

        public override void Flush()
        {
            if (patternBuffer.Count > 0)
            {
                innerStream.Write(patternBuffer.ToArray(), 0, patternBuffer.Count);
                patternBuffer.Clear();
            }

            innerStream.Flush();
        }

        public override long Position
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public override long Length
        {
            get { throw new NotImplementedException(); }
        }

        public override bool CanWrite
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanRead
        {
            get { return false; }
        }

        #endregion
    }
}
