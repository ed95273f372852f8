/*
 * Gives the per-user application-data folder named after the entry assembly, and creates it on
 * each read so that callers can write files there at once.
 */
using System;
using System.IO;
using System.Reflection;

namespace Common.Infrastructure.Constants
{
    public static class PathConstants
    {
        /// <summary>The application's folder in the user's ApplicationData, created when missing.</summary>
        public static string AppData
        {
            get
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    Assembly.GetEntryAssembly().GetName().Name);
                // CreateDirectory does nothing when the folder already exists, so repeated reads
                // are harmless.
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
