/*
 * Collects bytes while a filter stream decides whether they form a prefix, resource id, suffix
 * marker, and turns a complete marker into its localized text. The caller adds bytes one at a time
 * and checks BeginsWithPatternPrefix, then ContainsCompletePattern. On a full match it calls
 * TranslatePattern and then Clear; on a failed match it copies out the first Count bytes of
 * ToArray and clears.
 */
using System;
using System.Text;

namespace TalviVel.Utility.OutputFilter
{
    /// <summary>
    ///     Stores characters for evaluation. The largest pattern is 400 characters.
    /// </summary>
    public class PatternBuffer
    {
        public const int MAX_PATTERN_SIZE = 400;
        /// <summary>
        /// One byte more than the longest pattern; BeginsWithPatternPrefix treats a buffer filled
        /// to this size as no match.
        /// </summary>
        public const int PATTERN_BUFFER_SIZE = MAX_PATTERN_SIZE + 1;

        private byte[] buffer;
        private int bufferPosition;
        private byte[] patternPrefixBytes;
        private byte[] patternSuffixBytes;
        private ILocalResources localResources;

        public PatternBuffer(byte[] patternPrefixBytes, byte[] patternSuffixBytes, ILocalResources localResources)
        {
            if (patternPrefixBytes == null)
            {
                throw new ArgumentNullException("patternPrefixBytes");
            }

            if (patternSuffixBytes == null)
            {
                throw new ArgumentNullException("patternSuffixBytes");
            }

            if (localResources == null)
            {
                throw new ArgumentNullException("localResources");
            }

            buffer = new byte[PATTERN_BUFFER_SIZE];
            bufferPosition = 0;
            this.patternPrefixBytes = patternPrefixBytes;
            this.patternSuffixBytes = patternSuffixBytes;
            this.localResources = localResources;
        }

        public void Add(byte item)
        {
            // There is no bounds check: adding a byte when Count already equals
            // PATTERN_BUFFER_SIZE throws IndexOutOfRangeException, so the caller must clear the
            // buffer before then.
            buffer[bufferPosition++] = item;
        }

        /// <summary>
        ///     Reset the pattern buffer
        /// </summary>
        public void Clear()
        {
            bufferPosition = 0;
        }

        public bool BeginsWithPatternPrefix
        {
            get
            {
                if (bufferPosition == 0 || bufferPosition == PATTERN_BUFFER_SIZE)
                {
                    return false;
                }

                // Only bytes already received are compared, so a partial prefix counts as a match;
                // with prefix "##^", a buffer holding just "#" returns true.
                for (var i = 0; i < patternPrefixBytes.Length; i++)
                {
                    if (bufferPosition > i && patternPrefixBytes[i] != buffer[i])
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public bool ContainsCompletePattern
        {
            get
            {
                if (bufferPosition < patternPrefixBytes.Length + patternSuffixBytes.Length)
                {
                    return false;
                }

                // The prefix is not re-checked here, so callers test BeginsWithPatternPrefix
                // first; only the last suffix-length bytes are compared.
                for (var i = 0; i < patternSuffixBytes.Length; i++)
                {
                    if (buffer[bufferPosition - patternSuffixBytes.Length + i] != patternSuffixBytes[i])
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public byte[] TranslatePattern()
        {
            // Call only after ContainsCompletePattern. For "##^Ok^@@" Count is 8, so messageCount
            // is 8 - (3 + 3) = 2 and the resource id is "Ok".
            var messageCount = bufferPosition - (patternPrefixBytes.Length + patternSuffixBytes.Length);
            var message = new byte[messageCount];

            // copy the message out of the buffer, bypassing the pattern prefix and suffix
            Buffer.BlockCopy(buffer, patternPrefixBytes.Length, message, 0, messageCount);

            // translate the message
            // assume UTF-8 encoding because that's the encoding used in the language files
            var resourceId = Encoding.UTF8.GetString(message);
            var translatedMessage = localResources.GetString(resourceId);
            var translatedMessageBytes = Encoding.UTF8.GetBytes(translatedMessage);
            return translatedMessageBytes;
        }

        public byte[] ToArray()
        {
            // Returns the internal array itself, not a copy; only the first Count bytes are valid.
            return buffer;
        }

        public int Count
        {
            get { return bufferPosition; }
        }
    }
}
