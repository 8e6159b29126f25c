/*
 * Appends timestamped, pipe-separated lines to one log file per category under the application's
 * App_Data folder, and creates the folder when it is absent.
 */
using System;
using System.IO;

namespace FT
{
    public class LogWriter
    {
        private static readonly object objLock = new object();

        /// <summary>
        /// Appends a line to App_Data/<category>.log in the site's folder
        /// </summary>
        public static void WriteLog(string strPage, string strMethod, string strMessage, string strCategory)
        {
            string strFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data");
            Directory.CreateDirectory(strFolder);
            // The shared lock stops concurrent requests in this process from appending to a file
            // at the same time.
            lock (objLock) File.AppendAllText(Path.Combine(strFolder, strCategory + ".log"),
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + strPage + " | " + strMethod + " | " + strMessage + Environment.NewLine);
        }
    }
}
