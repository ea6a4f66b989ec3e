/*
 * Checks path text against rules chosen by the operating-system type given at construction. The
 * type is stored once, and ValidatePath dispatches on it to a Windows, Unix or NetWare check. Only
 * the syntax is tested; nothing checks whether the path exists.
 */
using System.IO;

namespace TalviVel.Utility
{
    /// <summary>
    /// Validates paths according to the rules of the agent's operating system type.
    /// This class is
    /// moved from a single file to shared (file), whose caller should be all in agent. 
    /// </summary>
    public class PathValidator
    {
        private Constants.OperationSystemSuperType osSuperType;

        public PathValidator(Constants.OperationSystemSuperType osSuperType)
        {
            this.osSuperType = osSuperType;
        }

        /// <summary>
        /// check the validness of a path.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool ValidatePath(string path)
        {
            switch (osSuperType)
            {
                case Constants.OperationSystemSuperType.WINDOWS:
                    return IsValidWindowsPath(path);
                case Constants.OperationSystemSuperType.NETWARE:
                    return IsValidNetwarePath(path);
                case Constants.OperationSystemSuperType.UNIX:
                    return IsValidUnixPath(path);
                case Constants.OperationSystemSuperType.UNKNOWN:
                default:
                    // UNKNOWN and any value outside the enum land here and accept a path if any
                    // rule does. Because IsValidNetwarePath returns true for every input, this
                    // branch always returns true, unless path is null, which throws from
                    // IsValidWindowsPath.
                    if (IsValidWindowsPath(path))
                        return true;
                    else if (IsValidUnixPath(path))
                        return true;
                    else if (IsValidNetwarePath(path))
                        return true;
                    else
                        return false;
            }
        }

        /// <summary>
        /// check the validness of a path based on logic of windows
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool IsValidWindowsPath(string path)
        {
            // Any forward slash or any doubled backslash fails, which also rejects UNC paths such
            // as \\server\share. These tests sit outside the try, so a null path throws
            // NullReferenceException instead of returning false.
            if (path.IndexOf('/') >= 0)
                return false;
            else if (path.IndexOf("\\\\") >= 0)
                return false;
            // GetFullPath applies the rules of the machine it runs on; a Windows path keeps the
            // Windows rules on any machine: no <, >, | or quote, and a colon only after a drive letter.
            else if (path.IndexOfAny(new[] { '<', '>', '|', '"' }) >= 0 || path.LastIndexOf(':') > 1)
                return false;
            try
            {
                // GetFullPath throws for empty text, invalid characters and other malformed forms,
                // and that is mapped to false. Relative paths pass because they are resolved
                // against the current directory.
                Path.GetFullPath(path);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// check the validness of a path based on logic of netware
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool IsValidNetwarePath(string path)
        {
            // Accepts every input, including null and empty text.
            return true;
        }

        /// <summary>
        /// check the validness of a path based on logic of unix-like system paths
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool IsValidUnixPath(string path)
        {
            // Empty text and any "//" fail. Everything else passes, including relative paths and
            // backslashes, so "a/b" is valid and "a//b" is not; a null path throws
            // NullReferenceException.
            if (path.Length == 0)
                return false;
            else
                return path.IndexOf("//") == -1;
        }
    }
}
