using System.Configuration;

namespace CAN_Master.Properties
{
    /// <summary>
    /// Application settings: the AES-256 key and IV (base64) that encrypt the local session files.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [ApplicationScopedSetting]
        [DefaultSettingValue("EVCdh46NfCqc/4VDMWfVxrUgIW9eYRwlC3aWJqihxlU=")]
        public string EncryptionKey
        {
            get { return (string)this["EncryptionKey"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("KpXlf+EXjmkg/yP9BT/0Rw==")]
        public string EncryptionIV
        {
            get { return (string)this["EncryptionIV"]; }
        }
    }
}
