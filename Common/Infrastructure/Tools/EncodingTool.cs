/*
 * Helpers that turn values into strings: XML serialisation and back, per-user encryption returned
 * as Base64, random tokens, UTF-8 Base64 and lowercase hex.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace Common.Infrastructure.Tools
{
    public static class EncodingTool
    {
        public static string ToXmlString<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        /// <summary>
        /// The caller's variable is replaced through ref. On malformed XML, Deserialize throws
        /// before the assignment, so the variable keeps its old value.
        /// </summary>
        public static void FromXmlString<T>(ref T value, string xml)
        {
            using (var reader = new StringReader(xml))
            {
                value = (T) new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public static string Encrypt(string text)
        {
            // CurrentUser scope lets only the same Windows user decrypt the result. No extra
            // entropy is used, so Decrypt also passes null.
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public static string Decrypt(string text)
        {
            var data = ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }

        public static string GetToken()
        {
            // The N format gives 32 hex digits without hyphens.
            return Guid.NewGuid().ToString("N");
        }

        public static string Utf8ToBase64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string ByteArrayToString(byte[] bytes)
        {
            var result = new StringBuilder(bytes.Length * 2);
            foreach (var b in bytes)
            {
                // x2 writes each byte as two lowercase hex digits, so 0x0A becomes 0a and the
                // output is twice the input length.
                result.Append(b.ToString("x2"));
            }

            return result.ToString();
        }
    }
}
