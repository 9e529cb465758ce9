using System;
using System.Security.Cryptography;
using CSolution;
using Po.Requests.Abstract;

namespace Po.Tests
{
    /// <summary>One made-up merchant, its keys made at run time, and the gateway's side of a relay answer.</summary>
    internal static class Merchant
    {
        public const string Login = "SHOP01";
        public const string IvAuth = "1234567890abcdef";
        public const string IvItsn = "fedcba0987654321";
        public static readonly string PublicKey;
        public static readonly string PrivateKey;

        static Merchant()
        {
            using (RSA rsa = RSA.Create(2048))
            {
                PublicKey = rsa.ExportSubjectPublicKeyInfoPem();
                PrivateKey = rsa.ExportPkcs8PrivateKeyPem();
            }
        }

        public static T Setup<T>(T request) where T : RequestBase
        {
            request.merchant_f_login = Login;
            request.merchant_publicKey = PublicKey;
            request.merchant_privateKey = PrivateKey;
            request.merchant_ivAuth = IvAuth;
            request.merchant_ivItsn = IvItsn;
            request.merchant_relay_response_f_relay_response_url = "https://shop.example/relay";
            return request;
        }

        /// <summary>Encrypts a message as the gateway does: under a new AES key with ivItsn, the key under the merchant's RSA key.</summary>
        public static (string message, string cryptKey) Encrypt(string xml)
        {
            string key = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
            var aes = new Security { Algorithm = "rijndael-128", AesKey = key, Iv = IvItsn, HexEncode = true };
            var rsa = new Security { Algorithm = "rsa", RsaPublicKey = PublicKey };
            return (aes.Encrypt(xml), rsa.Encrypt(key));
        }
    }
}
