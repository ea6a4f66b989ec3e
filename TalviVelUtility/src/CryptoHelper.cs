/*
 * Wraps .NET and Mono.Security primitives: RSA PKCS#1 v1.5 encryption and signing with SHA1,
 * Rijndael stream encryption of byte arrays, SHA1 and SHA256 hashing, and reading an RSA public
 * key from an X.509 certificate. The methods hold no state and work in pairs.
 * EncryptDataWithRSA/DecryptDataWithRSA and CreateSignatureWithRSA/CheckSignatureWithRSA need
 * matching keys. The two Rijndael methods need a Rijndael object with the same Key, IV, mode and
 * padding.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using Mono.Security.Cryptography;
using Mono.Security.X509;

namespace TalviVel.Utility
{
    public static class CryptoHelper
    {
        //CryptoHelper.EncryptDataWithRsa
        //  Summary: encrypts the string passed in with the RSA key
        //  parameters:   
        //      rsa - 
        //          asymmetric RSA key
        //      original -
        //          byte array to be encrypted
        //  returns: byte array of the encrypted data
        public static byte[] EncryptDataWithRSA(RSA rsa, byte[] original)
        {
            // PKCS#1 v1.5 padding makes the output as long as the key modulus (256 bytes for a
            // 2048-bit key). The input may be at most 11 bytes shorter (245 bytes), and anything
            // longer throws CryptographicException, so this suits keys and other short secrets.
            RSAPKCS1KeyExchangeFormatter f = new RSAPKCS1KeyExchangeFormatter(rsa);

            return f.CreateKeyExchange(original);
        }

        //CryptoHelper.DecryptDataWithRsa  
        //  Summary: Decrypts the encrypted data using the RSA key
        //  Parameters:
        //      rsa - RSA key to decrypt with
        //      encrypted - byte array of the data to decrypt
        //  returns: byte array of the decrypted data
        public static byte[] DecryptDataWithRSA(RSA rsa, byte[] encrypted)
        {
            // Needs the private key. Reverses EncryptDataWithRSA, and throws
            // CryptographicException when the padding does not check out.
            RSAPKCS1KeyExchangeDeformatter de = new RSAPKCS1KeyExchangeDeformatter(rsa);

            return de.DecryptKeyExchange(encrypted);
        }

        #region TWO Last Protocol AES Data Transfer

        //CryptoHelper.EncryptDataWithRijndael  
        //  Summary - This encrypts the data using the AES encrypter established between client & server.  
        //                          This works because we already know the data is avail in the server.  
        //  Params:
        //      key, the aes encryptor we are using
        //      original, the bytes to encrypt
        //  Returns bytes array of encrypted data
        public static byte[] EncryptDataWithRijndael(Rijndael key, byte[] original)
        {
            MemoryStream ms = new MemoryStream();
            CryptoStream w = new CryptoStream(ms, key.CreateEncryptor(), CryptoStreamMode.Write);
            w.Write(original, 0, original.Length);
            // Closing the CryptoStream writes the final padded block; without it, ToArray would
            // miss the last block. With the default 16-byte block and PKCS7 padding, 20 input
            // bytes become 32, and 16 bytes also become 32.
            w.Close();
            return ms.ToArray();
        }

        //CryptoHelper.DecryptDataWithRijndael  
        //  Summary - This decrypts the data using the AES encrypter established between client & server.  
        //  Params:
        //      key, the aes encryptor we are using
        //      encrypted, the raw bytes to be decrypted
        //  Returns decrpted byte array
        public static byte[] DecryptDataWithRijndael(Rijndael key, byte[] encrypted)
        {
            CryptoStream r = new CryptoStream(new MemoryStream(encrypted), key.CreateDecryptor(),
                                              CryptoStreamMode.Read);
            MemoryStream output = new MemoryStream();

            int c;

            // ReadByte returns -1 at the end of the stream. The decryptor removes the padding from
            // the last block, and a wrong key or IV usually shows up here as a
            // CryptographicException.
            while ((c = r.ReadByte()) != -1)
            {
                output.WriteByte((Byte)c);
            }

            return output.ToArray();
        }

        #endregion

        // CryptoHelper.GetPublicKeyHashFromCertificate
        // Summary: 
        //    returns the 20 byte SHA1 hash of the certificate bytes.
        public static byte[] GetPublicKeyHashFromCertificate(byte[] certificate)
        {
            SHA1 s = SHA1.Create();

            // Hashes every byte passed in, that is the whole encoded certificate and not just its
            // public key; the result is always 20 bytes.
            return s.ComputeHash(certificate);
        }

        // CryptoHelper.CreateSignature
        // Summary: 
        //      create the SHA1 signature of the original data with the private key
        public static byte[] CreateSignatureWithRSA(RSA rsa, byte[] original)
        {
            RSAPKCS1SignatureFormatter s = new RSAPKCS1SignatureFormatter(rsa);

            s.SetHashAlgorithm("SHA1");

            // The data is hashed first because the formatter signs a precomputed digest, and
            // SetHashAlgorithm("SHA1") must match that 20-byte digest. Signing requires a private
            // key; verify the result with CheckSignatureWithRSA.
            byte[] rg = SHA1.Create().ComputeHash(original);

            return s.CreateSignature(rg);
        }

        // CryptoHelper.CheckSignature
        // 
        // Returns true if the original value was signed by the private key associated
        // with the public key.
        public static bool CheckSignatureWithRSA(RSA rsapub, byte[] original, byte[] signature)
        {
            RSAPKCS1SignatureDeformatter f = new RSAPKCS1SignatureDeformatter(rsapub);

            f.SetHashAlgorithm("SHA1");

            // Mirrors CreateSignatureWithRSA: the same SHA1 digest of the data is checked against
            // the signature, giving false rather than throwing when they differ.
            byte[] rg = SHA1.Create().ComputeHash(original);

            return f.VerifySignature(rg, signature);
        }

        public static RSA GetRSAFromCertificate(byte[] certificate)
        {
            // Parses DER-encoded certificate bytes with Mono.Security. The returned RSA holds only
            // the public key, so it works with EncryptDataWithRSA and CheckSignatureWithRSA but
            // cannot decrypt or sign.
            X509Certificate c = new X509Certificate(certificate);

            return c.RSA;
        }


        /// <summary>
        /// Calculates the SHA256 hash of the UTF8 bytes of the string
        /// and returns it as a hex string without separators.
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string CalculateSha256(this string text)
        {
            var messageDigest = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(
                                text));
            // BitConverter writes uppercase byte pairs joined by dashes; removing the dashes
            // leaves 64 uppercase hex characters. Null text throws ArgumentNullException from
            // GetBytes.
            return BitConverter.ToString(messageDigest).Replace("-", "");
        }
        
      }
}
