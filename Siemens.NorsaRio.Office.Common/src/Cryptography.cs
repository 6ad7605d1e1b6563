using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// Provides encryption/decryption methods as well as methods to encode data with base64
    /// </summary>
    public class Cryptography
    {
        /// <summary>
        /// Logger object
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Used by every Protect and Unprotect in this class. Changing it makes all stored values
        /// undecryptable, and Decrypt then returns an empty string.
        /// </summary>
        private static byte[] entropy = {
            0x00, 0x01, 0x02, 0x03, 0x04, 0x05, 0x06
        };

        /// <summary>
        /// Encrypts text in memory using Windows Data Protection API.
        /// Encrypted data can only be decrypted by the current user and only on current machine.
        /// </summary>
        /// <param name="text">
        /// The text to protect.
        /// </param>
        /// <returns>
        /// Encrypted text as base64 string.
        /// </returns>
        public static string Encrypt(string text)
        {
            // Null throws. A protection failure is logged and yields an empty string.
            if (text == null)
                throw new ArgumentNullException("text");

            try
            {
                return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), entropy, DataProtectionScope.CurrentUser));
            }
            catch (System.Security.Cryptography.CryptographicException e)
            {
                log.error("The given text could not be encrypted {0}", e);
                return "";
            }
        }

        /// <summary>
        /// Decrypts code in memory using Windows Data Protection API.
        /// Encrypted data can only be decrypted by the current user and only on current machine.
        /// </summary>
        /// <param name="code">Base64 string, or hex number-space separated string of the old format, to decrypt.</param>
        /// <returns>Decrypted text.</returns>
        public static string Decrypt(string code)
        {
            if (code == null)
                throw new ArgumentNullException("code");

            // An empty string is returned unchanged without calling DPAPI.
            if (code.Length == 0)
                return code;

            // Base64 never contains a space, so a space marks the old hex format, e.g. "0A 1F ".
            if (code.Contains(" "))
                return DecryptOld(code);

            try
            {
                var bytes = Convert.FromBase64String(code);
                // The new format stores UTF-8, while the old format stores UTF-16
                // (Encoding.Unicode). Each decoder must match its encoder.
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(bytes, entropy, DataProtectionScope.CurrentUser));
            }
            catch (System.FormatException e)
            {
                log.error("The given code is not base64 {0}", e);
                return "";
            }
            catch (System.Security.Cryptography.CryptographicException e)
            {
                log.error("The given code could not be decrypted {0}", e);
                return "";
            }
        }

        /// <summary>
        /// Old encrypt, output is a normal string with hex numbers separated by white space.
        /// </summary>
        /// <param name="text"></param>
        /// <returns>hex numbers separated by white space</returns>
        private static string EncryptOld(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");

            try
            {
                byte[] encryptedData = ProtectedData.Protect(Encoding.Unicode.GetBytes(text), entropy, DataProtectionScope.CurrentUser);
                // Each byte takes three characters, e.g. 0x0A becomes "0A ". Even one byte ends
                // with a space, which is what Decrypt uses to recognise this format.
                StringBuilder stringBuilder = new StringBuilder(encryptedData.Length * 3);

                foreach (byte encryptedByte in encryptedData)
                {
                    stringBuilder.Append(encryptedByte.ToString("X2")).Append(" ");
                }

                return stringBuilder.ToString();
            }
            catch (System.Security.Cryptography.CryptographicException e)
            {
                log.error("The given text could not be encrypted {0}", e);
                return "";
            }
        }

        /// <summary>
        /// Old decrypt method to support legacy code.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        private static string DecryptOld(string code)
        {
            log.info("using old decrypt method");

            if (code == null)
                throw new ArgumentNullException("code");

            if (code.Length == 0)
                return code;

            try
            {
                // RemoveEmptyEntries tolerates the trailing space and doubled spaces.
                string[] parts = code.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                byte[] encryptedData = new byte[parts.Length];

                for (int i = 0; i < parts.Length; i++)
                {
                    // A part that is not a hex byte throws FormatException or OverflowException to
                    // the caller. Only CryptographicException becomes an empty string.
                    encryptedData[i] = byte.Parse(parts[i], NumberStyles.AllowHexSpecifier);
                }

                return Encoding.Unicode.GetString(ProtectedData.Unprotect(encryptedData, entropy, DataProtectionScope.CurrentUser));
            }
            catch (System.Security.Cryptography.CryptographicException e)
            {
                log.error("The given code could not be decrypted {0}", e);
                return "";
            }
        }
    }
}
