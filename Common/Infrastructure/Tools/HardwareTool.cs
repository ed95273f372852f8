/*
 * Joins the machine values with semicolons, hashes their UTF-8 bytes with MD5, and renders the 16
 * bytes as 32 lowercase hex characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace Common.Infrastructure.Tools
{
    public static class HardwareTool
    {
        /// <summary>MD5 of the machine's name and processor count, and with extended of its adapters' MAC addresses;
        /// "error" when they can't be read.</summary>
        public static string GetHardwareId(bool extended)
        {
            try
            {
                // For a machine named PC with 8 processors and extended false, the hashed text is
                // PC;8.
                var values = new List<string> {Environment.MachineName, Environment.ProcessorCount.ToString()};
                if (extended)
                {
                    values.AddRange(NetworkInterface.GetAllNetworkInterfaces()
                        .Select(adapter => adapter.GetPhysicalAddress().ToString())
                        .OrderBy(address => address, StringComparer.Ordinal));
                }

                using (var md5 = MD5.Create())
                {
                    return EncodingTool.ByteArrayToString(md5.ComputeHash(Encoding.UTF8.GetBytes(string.Join(";", values))));
                }
            }
            catch (Exception)
            {
                // Any exception gives this same fixed text on every machine.
                return "error";
            }
        }
    }
}
