/*
 * Writes timestamped lines to one log file in a temp folder, shared by every caller through static
 * state. The static constructor fixes the folder and deletes any existing log, so each process run
 * starts empty; GetLogFilename joins folder and name for every reader and writer. Each write opens
 * the file for appending, adds one line made of the current time, an arrow separator and the text,
 * then closes it, and any failure is dropped silently.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace TELRINEX.Common.Logs
{
    public static class Log
    {
        private readonly static string m_baseDir;
        /// <summary>
        /// Public and not readonly, so assigning it redirects later reads and writes; the file
        /// deleted at start-up uses the value it holds when the static constructor runs, since
        /// field initializers run first.
        /// </summary>
        public static string LOG_FILE_NAME = "TELRINEX_LOG.log";
        private const string SEPARATOR = " -> ";

        static Log()
        {
            // Reads the user-level TMP variable; where it is unset (it exists only on Windows),
            // the system temp folder is taken.
            m_baseDir = Environment.GetEnvironmentVariable("TMP", EnvironmentVariableTarget.User) ?? Path.GetTempPath();

            var logFilename = GetLogFilename();
            if (File.Exists(logFilename))
            {
                File.Delete(logFilename);
            }
        }

        public static String GetContent()
        {
            // Returns an empty string, not null, when nothing has been logged yet in this run.
            var logFilename = GetLogFilename();
            if (File.Exists(logFilename))
            {
                return File.ReadAllText(logFilename);
            }
            return string.Empty;
        }

        public static string GetLogFilename()
        {
            return Path.Combine(m_baseDir, LOG_FILE_NAME);
        }

        public static void ShowLog()
        {
            Process.Start(GetLogFilename());
        }

        /// <summary>
        /// Returns before the line is written, since async void gives the caller nothing to await;
        /// exceptions, including those after the await, end in the empty catch.
        /// </summary>
        public static async void WriteAsync(string message)
        {
            try
            {
                string fn = GetLogFilename();
                using (StreamWriter sw = new StreamWriter(fn, true))
                {
                    await sw.WriteLineAsync(DateTime.Now + SEPARATOR + message);
                }
            }
            catch { }
        }

        public static async void WriteAsync(Exception ex)
        {
            try
            {
                string fn = GetLogFilename();
                using (StreamWriter sw = new StreamWriter(fn, true))
                {
                    await sw.WriteLineAsync(DateTime.Now + SEPARATOR + ex.ToString());
                }
            }
            catch { }
        }

        /// <summary>
        /// Write message to logFilename with linefeed
        /// </summary>
        /// <param name="message"></param>
        public static void Write(string message)
        {
            try
            {
                string fn = GetLogFilename();
                using (StreamWriter sw = new StreamWriter(fn, true))
                {
                    // The synchronous variant: the line is on disk when the method returns,
                    // because disposing the writer flushes it.
                    sw.WriteLine(DateTime.Now + SEPARATOR + message);
                }
            }
            catch { }
        }

        public static void Write(Exception ex)
        {
            try
            {
                string fn = GetLogFilename();
                using (StreamWriter sw = new StreamWriter(fn, true))
                {
                    // ex.ToString() includes the exception type, message and stack trace, so one
                    // call may span several lines of the file.
                    sw.WriteLine(DateTime.Now + SEPARATOR + ex.ToString());
                }
            }
            catch { }
        }
    }
}
