/*
 * Encrypts and decrypts strings with AES in CBC mode with PKCS7 padding. The key is derived afresh
 * on every call from the shared SYMMETRICKEY password and a salt the caller passes in. The Base64
 * output holds only ciphertext, so the caller must keep the salt used to encrypt and pass the same
 * bytes to decrypt.
 */
using PCLCrypto;
using System;
using System.Text;

namespace TalneTra.Core.Helper
{
    public class CryptoHelper
    {

        // The secret behind every AES key: a setting the app fills at start with the device's own,
        // kept in its secure storage, so that no secret stands in the source.
        public static string SYMMETRICKEY;

        public static byte[] CreateSalt(int lengthInBytes)
        {
            return PCLCrypto.WinRTCrypto.CryptographicBuffer.GenerateRandom(lengthInBytes);
        }

        /// <summary>
        /// The same password, salt, round count and length give the same bytes, which lets
        /// DecryptAes rebuild the key that EncryptAes used. The defaults give 32 bytes, a 256-bit
        /// AES key, after 1000 rounds.
        /// </summary>
        public static byte[] CreateDerivedKey(string password, byte[] salt, int keyLengthInBytes = 32, int iterations = 1000)
        {
            return PCLCrypto.NetFxCrypto.DeriveBytes.GetBytes(password, salt, iterations, keyLengthInBytes);
        }

        public static string EncryptAes(string data, byte[] salt)
        {
            // Null or empty input yields null rather than an encrypted empty string, and
            // DecryptAes does the same.
            if (string.IsNullOrEmpty(data)) return null;
            byte[] Key = CreateDerivedKey(SYMMETRICKEY, salt);
            PCLCrypto.ISymmetricKeyAlgorithmProvider AesProvider = PCLCrypto.WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(PCLCrypto.SymmetricAlgorithm.AesCbcPkcs7);
            PCLCrypto.ICryptographicKey SymmetricKey = AesProvider.CreateSymmetricKey(Key);
            // PKCS7 pads the UTF-8 bytes to whole 16-byte blocks and adds a full block when they
            // are already aligned. So 11 bytes give 16 bytes of ciphertext, and 16 give 32.
            var encData = WinRTCrypto.CryptographicEngine.Encrypt(SymmetricKey, Encoding.UTF8.GetBytes(data));
            return Convert.ToBase64String(encData);
        }

        public static string DecryptAes(string data, byte[] salt)
        {
            if (string.IsNullOrEmpty(data)) return null;
            byte[] Key = CreateDerivedKey(SYMMETRICKEY, salt);
            PCLCrypto.ISymmetricKeyAlgorithmProvider AesProvider = PCLCrypto.WinRTCrypto.SymmetricKeyAlgorithmProvider.OpenAlgorithm(PCLCrypto.SymmetricAlgorithm.AesCbcPkcs7);
            PCLCrypto.ICryptographicKey SymmetricKey = AesProvider.CreateSymmetricKey(Key);
            // Input must be Base64 as produced by EncryptAes. Any other text makes
            // FromBase64String throw FormatException.
            byte[] dataByte = Convert.FromBase64String(data);
            byte[] decData = WinRTCrypto.CryptographicEngine.Decrypt(SymmetricKey, dataByte);

            return Encoding.UTF8.GetString(decData, 0, decData.Length);
        }
    }
}
