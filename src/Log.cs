/*
 * Appends lines to a named text file in the application folder, optionally prefixed with the local
 * time.
 */
using System;
using System.IO;

namespace Launcher
{
    /// <summary>
    /// A text log in the application folder.
    /// </summary>
    public class Log
    {
        private readonly string fileName;

        public Log(string fileName)
        {
            this.fileName = fileName;
        }

        public void AddToLog(string text, bool timeStamp)
        {
            if (timeStamp)
                text = DateTime.Now.ToString() + " : " + text;
            // Each call opens, appends to and closes the file, creating it on the first write.
            File.AppendAllText(Path.Combine(Global.AppPath, fileName), text + "\r\n");
        }
    }
}
