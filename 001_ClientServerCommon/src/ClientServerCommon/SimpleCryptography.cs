/*
 * Provides the encryption helpers used for packets. RSA public keys travel as UTF-16 bytes of
 * their XML form. Packet bodies are encrypted with Rijndael using a caller-supplied key and IV. On
 * the receiving side, DecryptAndDeserialize decrypts the bytes and reads one length-prefixed
 * protobuf object, using TypeIdHelper to turn the prefix field number into a Type.
 */
using System;
using System.Text;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using Common;
using ProtoBuf;



namespace ClientServerCommon
{
    public class AssymetricCryptHelper
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static byte[] ExportPublicKey(RSACryptoServiceProvider rsa)
        {
            // Passing false exports only the modulus and exponent, so the private key is never
            // included in the bytes.
            string publicKey = rsa.ToXmlString(false);
            // The bytes are UTF-16, so GetPublicCryptor must decode them with the same encoding.
            return Encoding.Unicode.GetBytes(publicKey);
        }
        
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static RSACryptoServiceProvider GetPublicCryptor(byte[] key)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            // The RSA object ends up holding only public parameters, so it can encrypt or verify
            // but not decrypt.
            rsa.FromXmlString(Encoding.Unicode.GetString(key));

            return rsa;
        }
    }

    public class SymmetricCryptHelper
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static object DecryptAndDeserialize(byte[] data, byte[] key, byte[] iv)
        {
            object output = null;

            if (data == null) throw new ArgumentNullException("data");
            if (key == null) throw new ArgumentNullException("key");

            // Base128 means a varint length prefix. The resolver maps the field number in that
            // prefix to a Type. If nothing can be read, output stays null and null is returned.
            ProtoBuf.Serializer.NonGeneric.TryDeserializeWithLengthPrefix(new MemoryStream(Decrypt(data, key, iv)), PrefixStyle.Base128, new ProtoBuf.TypeResolver(TypeIdHelper.GetType), out output);

            return output;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static byte[] Decrypt(byte[] data, byte[] key, byte[] iv)
        {
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndaelManaged.CreateDecryptor(key, iv), CryptoStreamMode.Read))
                    {
                        // The decryptor strips the padding, so the result can be shorter than the
                        // input.
                        return cryptoStream.ReadBytesByChunks(1024, int.MaxValue);
                    }
                }
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static void Encrypt(byte[] data, Stream stream, byte[] key, byte[] iv)
        {
            using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
            {
                // Disposing the CryptoStream writes the final padded block, and it also closes the
                // caller's stream.
                using (CryptoStream cryptoStream = new CryptoStream(stream, rijndaelManaged.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                {
                    cryptoStream.Write(data, 0, data.Length);
                    return;
                }
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static byte[] Encrypt(byte[] data, byte[] key, byte[] iv)
        {

            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (RijndaelManaged rijndaelManaged = new RijndaelManaged())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, rijndaelManaged.CreateEncryptor(key, iv), CryptoStreamMode.Write))
                    {
                        cryptoStream.Write(data, 0, data.Length);
                    }
                    // ToArray is called only after the CryptoStream is disposed, so the final
                    // block is included. MemoryStream.ToArray still works on a closed stream.
                    return memoryStream.ToArray();
                }
            }
        }
    }
}
