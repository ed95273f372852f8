/*
 * Keeps one flag in an XML file in the application-data folder, recording whether the hardware
 * details were sent. Load copies the flag from the file, and Save writes the whole object back.
 */
using System.IO;
using Common.Infrastructure.Constants;
using Common.Infrastructure.Tools;

namespace Common.Infrastructure.ImageLogics
{
    public class LoaderSettings
    {
        private static string FilePath => Path.Combine(PathConstants.AppData, "LoaderSettings.xml");

        public bool HardwareSent { get; set; }

        /// <summary>A missing or unreadable file leaves the defaults.</summary>
        public void Load()
        {
            // The result is read into a fresh instance and the flag is copied across, because
            // deserialising cannot replace this object itself.
            var settings = new LoaderSettings();
            try
            {
                EncodingTool.FromXmlString(ref settings, File.ReadAllText(FilePath));
            }
            catch
            {
                //ignored
            }

            // If the read fails, settings is still a new instance, so a previously true flag falls
            // back to false.
            HardwareSent = settings.HardwareSent;
        }

        public void Save()
        {
            File.WriteAllText(FilePath, EncodingTool.ToXmlString(this));
        }
    }
}
