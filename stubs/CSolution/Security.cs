// Stand-in for the outside library CSolution.Security, which no package registry serves.
// It holds only the members that the Po library calls and does the real work on .NET's own
// cryptography: "rijndael-128" is AES-128 in CBC mode with PKCS7 padding, "rsa" is RSA with
// PKCS#1 v1.5 padding and keys as PEM text.
using System;
using System.Security.Cryptography;
using System.Text;

namespace CSolution
{
    public class Security
    {
        /// <summary>"rijndael-128" or "rsa".</summary>
        public string Algorithm { get; set; }
        /// <summary>AES key as 32 hex digits (16 bytes).</summary>
        public string AesKey { get; set; }
        /// <summary>AES IV as text; its UTF-8 bytes (16) are the IV.</summary>
        public string Iv { get; set; }
        /// <summary>AES ciphertext as hex digits instead of base64.</summary>
        public bool HexEncode { get; set; }
        /// <summary>PEM public key, used by Encrypt with "rsa".</summary>
        public string RsaPublicKey { get; set; }
        /// <summary>PEM private key, used by Decrypt with "rsa".</summary>
        public string RsaPrivateKey { get; set; }
        /// <summary>Folder for the library's logs; kept for the callers, nothing is written.</summary>
        public string logPath { get; set; }

        public string Encrypt(string text)
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            if (Algorithm == "rsa")
            {
                using (RSA rsa = CreateRsa(RsaPublicKey))
                {
                    return Convert.ToBase64String(rsa.Encrypt(plain, RSAEncryptionPadding.Pkcs1));
                }
            }
            using (Aes aes = CreateAes())
            {
                byte[] cipher = aes.EncryptCbc(plain, aes.IV, PaddingMode.PKCS7);
                return HexEncode ? Convert.ToHexString(cipher).ToLowerInvariant() : Convert.ToBase64String(cipher);
            }
        }

        public string Decrypt(string text)
        {
            if (Algorithm == "rsa")
            {
                using (RSA rsa = CreateRsa(RsaPrivateKey))
                {
                    return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(text), RSAEncryptionPadding.Pkcs1));
                }
            }
            using (Aes aes = CreateAes())
            {
                byte[] cipher = HexEncode ? Convert.FromHexString(text) : Convert.FromBase64String(text);
                return Encoding.UTF8.GetString(aes.DecryptCbc(cipher, aes.IV, PaddingMode.PKCS7));
            }
        }

        private static RSA CreateRsa(string pem)
        {
            RSA rsa = RSA.Create();
            rsa.ImportFromPem(pem);
            return rsa;
        }

        private Aes CreateAes()
        {
            if (Algorithm != "rijndael-128")
            {
                throw new NotSupportedException("Unknown algorithm: " + Algorithm);
            }
            Aes aes = Aes.Create();
            aes.Key = Convert.FromHexString(AesKey);
            aes.IV = Encoding.UTF8.GetBytes(Iv);
            return aes;
        }
    }
}
