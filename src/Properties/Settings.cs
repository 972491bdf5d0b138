using System;
using System.Configuration;
using System.Security.Cryptography;

namespace CAN_Master.Properties
{
    /// <summary>
    /// Application settings: the AES-256 key (base64) that encrypts the local session files. No key ships with the
    /// application: each user's is made at random when the settings first load, and kept in that user's settings.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Single shared instance, wrapped by Synchronized so that access from several threads is
        /// serialized.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string EncryptionKey
        {
            get { return (string)this["EncryptionKey"]; }
        }

        /// <summary>
        /// A missing or empty key is replaced by 32 random bytes. They are stored as 44 base64
        /// characters and saved at once, so later loads keep the same key.
        /// </summary>
        protected override void OnSettingsLoaded(object sender, SettingsLoadedEventArgs e)
        {
            base.OnSettingsLoaded(sender, e);
            if (string.IsNullOrEmpty(EncryptionKey))
            {
                this["EncryptionKey"] = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
                Save();
            }
        }
    }
}
