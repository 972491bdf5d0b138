/*
 * Encrypts and decrypts strings with AES, using a Base64 key read from the EncryptionKey user
 * setting. The encrypted form is Base64 of the IV followed by the cipher text, so DecryptData
 * expects exactly what EncryptData produces. Both methods log any exception through
 * ExceptionHandler and return null instead of throwing, so callers must check for null.
 */
using CAN_Master.Handlers;
using CAN_Master.Properties;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace CAN_Master.Helpers
{
    public static class EncryptionHelper
    {
        public static async Task<string> EncryptData(string serializeContent)
        {
            // Empty or null input returns an empty string, not null and not the encryption of an
            // empty value.
            if (String.IsNullOrEmpty(serializeContent))
            {
                return string.Empty;
            }

            string encryptedData = null;
            try
            {
                using (var aes = new AesManaged())
                {
                    // The setting must decode to 16, 24 or 32 bytes for AES; any other length
                    // makes CreateEncryptor throw, and the method then returns null.
                    var key = Convert.FromBase64String(GetSecurityKey("EncryptionKey"));
                    var viByteArray = aes.IV; // a new random IV for each message, written before its cipher text
                    var serializeContentByteArray = System.Text.Encoding.UTF8.GetBytes(serializeContent);
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        memoryStream.Write(viByteArray, 0, viByteArray.Length);
                        using (CryptoStream cs = new CryptoStream(memoryStream, aes.CreateEncryptor(key, viByteArray), CryptoStreamMode.Write))
                        {
                            await cs.WriteAsync(serializeContentByteArray, 0, serializeContentByteArray.Length);
                            // Writes the last padded block, which ToArray would otherwise miss.
                            // Example: 5 UTF-8 bytes pad to one 16-byte block; with the 16-byte IV
                            // that gives 32 bytes, or 44 Base64 characters.
                            cs.FlushFinalBlock();
                            byte[] encryptedDataByteArray = memoryStream.ToArray();
                            encryptedData = Convert.ToBase64String(encryptedDataByteArray);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
            }

            return encryptedData;
        }

        public static async Task<string> DecryptData(string encryptedData)
        {
            string decryptedData = null;
            try
            {
                using (var aes = new AesManaged())
                {
                    var key = Convert.FromBase64String(GetSecurityKey("EncryptionKey"));
                    // The IV length follows the algorithm's block size, which is 16 bytes for AES.
                    // The first 16 decoded bytes are therefore taken as the IV and the rest as
                    // cipher text.
                    var viByteArray = new byte[aes.IV.Length];
                    // Null input, bad Base64, or input shorter than the IV throws here or at the
                    // copy below, and the result is null.
                    var encryptedDataByteArray = Convert.FromBase64String(encryptedData);
                    Array.Copy(encryptedDataByteArray, viByteArray, viByteArray.Length);
                    using (MemoryStream memoryStream = new MemoryStream(encryptedDataByteArray, viByteArray.Length, encryptedDataByteArray.Length - viByteArray.Length))
                    {
                        using (CryptoStream cs = new CryptoStream(memoryStream, aes.CreateDecryptor(key, viByteArray), CryptoStreamMode.Read))
                        {
                            using (StreamReader reader = new StreamReader(cs))
                            {
                                decryptedData = await reader.ReadToEndAsync();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.DebugException(ex);
            }

            return decryptedData;
        }

        private static string GetSecurityKey(string key)
        {
            // An unknown setting name or a null value throws here, and an empty value throws
            // below; either way the calling method catches it and returns null.
            var data = Settings.Default[key].ToString();
            if(string.IsNullOrEmpty(data))
            {
                throw new Exception($"Settings not found");
            }

            return data;
        }
    }
}
