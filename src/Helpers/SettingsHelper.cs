/*
 * Keeps license data in UserData.dat, inside a folder under the user's roaming application data
 * named after the WPF resource assembly. The static constructor fixes both paths and creates the
 * folder before any load or save can run. LoadUserData reads the file, passes it through the
 * caller's decrypt function and deserializes the XML; SaveUserData does the reverse with encrypt.
 * Both swallow every exception and report only a bool.
 */
using System;
using System.IO;
using System.Windows;
using Common.Infrastructure.Tools;
using Common.Licensing.DataModels;
using Microsoft.Win32;

namespace Common.Licensing.Helpers
{
    public static class SettingsHelper
    {
        private static string _userDataFileName => @"UserData.dat";
        private static readonly string _settingsDirectory;
        private static readonly string _userDataFilePath;

        static SettingsHelper()
        {
            _settingsDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                Application.ResourceAssembly.GetName().Name);

            _userDataFilePath = GetSettingsFilePath(_userDataFileName);

            if (!Directory.Exists(_settingsDirectory))
            {
                Directory.CreateDirectory(_settingsDirectory);
            }
        }

        public static bool LoadUserData(UserData userData, Func<string, string> decrypt)
        {
            var result = false;

            if (!File.Exists(_userDataFilePath))
            {
                return false;
            }

            try
            {
                var encryptedData = File.ReadAllText(_userDataFilePath);
                // A null decrypt treats the file as plain XML.
                var data = decrypt != null ? decrypt(encryptedData) : encryptedData;

                var userDataRead = new UserData();
                // Parsing goes into a scratch object, and CopyTo runs only after it succeeds, so a
                // corrupt file leaves the caller's instance untouched.
                EncodingTool.FromXmlString(ref userDataRead, data);
                userDataRead.CopyTo(userData);

                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public static bool SaveUserData(UserData userData, Func<string, string> encrypt)
        {
            bool result;
            try
            {
                var xmlData = EncodingTool.ToXmlString(userData);
                var encryptedData = encrypt != null ? encrypt(xmlData) : xmlData;

                File.WriteAllText(_userDataFilePath, encryptedData);
                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public static string GetSettingsFilePath(string settingsFileName)
        {
            return Path.Combine(_settingsDirectory, settingsFileName);
        }
    }
}
