// Stand-in for the PCLCrypto package (not served by NuGet here): only the members that
// TalneTra.Core's CryptoHelper calls, doing the work with System.Security.Cryptography.
using System.Security.Cryptography;

namespace PCLCrypto
{
    public enum SymmetricAlgorithm
    {
        AesCbcPkcs7
    }

    public interface ICryptographicKey
    {
    }

    public interface ISymmetricKeyAlgorithmProvider
    {
        ICryptographicKey CreateSymmetricKey(byte[] keyMaterial);
    }

    public static class WinRTCrypto
    {
        public static class CryptographicBuffer
        {
            public static byte[] GenerateRandom(int length) => RandomNumberGenerator.GetBytes(length);
        }

        public static class SymmetricKeyAlgorithmProvider
        {
            /// <summary>
            /// The algorithm argument is ignored, so every call gives an AES-CBC provider with
            /// PKCS7 padding, whereas PCLCrypto opens the algorithm that is named.
            /// </summary>
            public static ISymmetricKeyAlgorithmProvider OpenAlgorithm(SymmetricAlgorithm algorithm) => new AesCbcPkcs7Provider();
        }

        public static class CryptographicEngine
        {
            /// <summary>AES-CBC with PKCS7 padding; a missing IV is all zeros.</summary>
            public static byte[] Encrypt(ICryptographicKey key, byte[] data, byte[] iv = null) =>
                Aes((AesKey)key).EncryptCbc(data, iv ?? new byte[16], PaddingMode.PKCS7);

            public static byte[] Decrypt(ICryptographicKey key, byte[] data, byte[] iv = null) =>
                Aes((AesKey)key).DecryptCbc(data, iv ?? new byte[16], PaddingMode.PKCS7);

            static Aes Aes(AesKey key)
            {
                var aes = System.Security.Cryptography.Aes.Create();
                aes.Key = key.Material;
                return aes;
            }
        }
    }

    public static class NetFxCrypto
    {
        public static class DeriveBytes
        {
            /// <summary>PBKDF2 with HMAC-SHA1.</summary>
            public static byte[] GetBytes(string password, byte[] salt, int iterations, int countBytes) =>
                Rfc2898DeriveBytes.Pbkdf2(password, salt, iterations, HashAlgorithmName.SHA1, countBytes);
        }
    }

    sealed class AesCbcPkcs7Provider : ISymmetricKeyAlgorithmProvider
    {
        public ICryptographicKey CreateSymmetricKey(byte[] keyMaterial) => new AesKey(keyMaterial);
    }

    sealed record AesKey(byte[] Material) : ICryptographicKey;
}
