/*
 * A serializable record of the saved license: app name, email, activation code, server hash and
 * hardware id. It has helpers to copy it field by field, to clear everything but the email, and to
 * test whether it holds a license.
 */
using System;

namespace Common.Licensing.DataModels
{
    [Serializable]
    public class UserData
    {
        public string AppName { get; set; }
        public string Email { get; set; }
        public string Code { get; set; }
        public string Hash { get; set; }
        public string HardwareId { get; set; }
        public bool IsExtended { get; set; }

        public void CopyTo(UserData data)
        {
            data.AppName = AppName;
            data.Hash = Hash;
            data.HardwareId = HardwareId;
            data.Code = Code;
            data.Email = Email;
            data.IsExtended = IsExtended;
        }

        public void Reset()
        {
            // Copies in a fresh instance that carries only Email, so every other field goes back
            // to null or false.
            new UserData {Email = Email}.CopyTo(this);
        }

        public bool IsValid()
        {
            // Only Hash and HardwareId decide validity; the email, code and app name are not
            // checked.
            return !String.IsNullOrEmpty(Hash) && !String.IsNullOrEmpty(HardwareId);
        }
    }
}
