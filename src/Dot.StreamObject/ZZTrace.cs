/*
 * Writes timestamped trace lines to standard error. Error lines are always written, while Debug
 * lines are written only while the public flag is set.
 */
using System;

namespace Dot.StreamObject
{
    /// <summary>
    /// The trace of the program, written to the standard error
    /// </summary>
    public static class ZZTrace
    {
        /// <summary>
        /// The flag is a static field and is shared by every caller in the process.
        /// </summary>
        public static bool IXLELIN_DEBUG_LOG = false;

        public static void Debug(string cFile, string cText)
        {
            if (IXLELIN_DEBUG_LOG)
            {
                // The timestamp is local time, down to the second.
                Console.Error.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " DEBUG " + cFile + " " + cText);
            }
        }

        public static void Error(string cFile, string cText)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " ERROR " + cFile + " " + cText);
        }

        public static void Error(string cFile, Exception oException)
        {
            Error(cFile, oException.ToString());
        }
    }
}
