using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;

namespace PublicKeyConvert
{    
    /// <summary>
    /// Builds an RSA public key by walking DER-encoded public key info byte by byte. Any layout it
    /// does not expect returns null.
    /// </summary>
    public class PEMKeyLoader
    {
        public PEMKeyLoader() {}        
        
        /// <summary>
        /// Must match the key's algorithm prefix exactly. Any other encoding of the identifier is
        /// rejected.
        /// </summary>
        private static readonly byte[] SeqOID = new byte[]{0x30,  0x0D, 0x06, 0x09, 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01, 0x05, 0x00};

        /// <summary>
        /// Arrays of different lengths never match. ReadBytes returns fewer bytes near the end of
        /// the stream, so a truncated key fails here instead of throwing.
        /// </summary>
        private static bool CompareBytearrays(byte[] a, byte[] b)
        {
            if (a.Length != b.Length) 
                return false;
            
            int i=0;
            foreach (byte c in a)
            {
                if (c != b[i]) 
                    return false;
                
                i++;
            }
            return true;
        }        
        
        public static RSACryptoServiceProvider CryptoServiceProviderFromPublicKeyInfo(byte[] x509key)
        {
            // encoded OID sequence for  PKCS #1 rsaEncryption szOID_RSA_RSA = "1.2.840.113549.1.1.1"
            byte[] seq = new byte[15];

            if (x509key == null || x509key.Length == 0)
                return null;
            
            MemoryStream mem = new MemoryStream(x509key);
            BinaryReader binr = new BinaryReader(mem); // wrap Memory Stream with BinaryReader for easy reading
            byte bt = 0;
            ushort twobytes = 0;
            try
            {
                twobytes = binr.ReadUInt16();
                // Only one- or two-byte long-form lengths are accepted. The length value itself is
                // skipped, not checked.
                if (twobytes == 0x8130) // data read as little endian order (actual data order for Sequence is 30 81)
                    binr.ReadByte(); // advances 1 byte
                else if (twobytes == 0x8230)
                    binr.ReadInt16(); // advances 2 bytes
                else
                    return null;

                seq = binr.ReadBytes(15); // read the Sequence OID
                if (!CompareBytearrays(seq, SeqOID))
                return null;

                twobytes = binr.ReadUInt16();
                if (twobytes == 0x8103) // data read as little endian order (actual data order for Bit String is 03 81)
                    binr.ReadByte(); // advances 1 byte
                else if (twobytes == 0x8203)
                    binr.ReadInt16(); // advances 2 bytes
                else
                    return null;

                // The BIT STRING's unused-bits count must be zero.
                bt = binr.ReadByte();
                if (bt != 0x00) // expect null byte next
                    return null;

                twobytes = binr.ReadUInt16();
                if (twobytes == 0x8130) // data read as little endian order (actual data order for Sequence is 30 81)
                    binr.ReadByte(); // advances 1 byte
                else if (twobytes == 0x8230)
                    binr.ReadInt16(); // advances 2 bytes
                else
                    return null;

                twobytes = binr.ReadUInt16();
                byte lowbyte = 0x00;
                byte highbyte = 0x00;

                if (twobytes == 0x8102) // data read as little endian order (actual data order for Integer is 02 81)
                    lowbyte = binr.ReadByte(); // read next bytes which is bytes in modulus
                else if (twobytes == 0x8202)
                {
                    highbyte = binr.ReadByte(); // advance 2 bytes
                    lowbyte = binr.ReadByte();
                }
                else
                    return null;
                // For example, 02 82 01 01 gives highbyte 1 and lowbyte 1, so modsize is 257. That
                // count includes a leading zero, which is dropped below.
                byte[] modint = new byte[4] {lowbyte, highbyte, 0x00, 0x00 }; // reverse byte order since asn.1 key uses big endian order
                int modsize = BitConverter.ToInt32(modint, 0);


                // Only a leading zero is dropped, so the modulus is imported without its sign
                // byte.
                int firstbyte = binr.PeekChar();
                if (firstbyte == 0x00) 
                { // if first byte (highest order) of modulus is zero, don't include it
                    binr.ReadByte(); // skip this null byte
                    modsize -= 1; // reduce modulus buffer size by 1
                }

                byte[] modulus = binr.ReadBytes(modsize); // read the modulus bytes            

                if (binr.ReadByte() != 0x02) // expect an Integer for the exponent data
                return null;
                // The exponent length is a single short-form byte. For example, 02 03 followed by
                // three bytes reads those three bytes.
                int expbytes = (int)binr.ReadByte(); // should only need one byte for actual exponent data (for all useful values)
                byte[] exponent = binr.ReadBytes(expbytes);

                // ------- create RSACryptoServiceProvider instance and initialize with public key -----
                RSACryptoServiceProvider RSA = new RSACryptoServiceProvider();
                RSAParameters RSAKeyInfo = new RSAParameters();
                RSAKeyInfo.Modulus = modulus;
                RSAKeyInfo.Exponent = exponent;
                RSA.ImportParameters(RSAKeyInfo);
             
             return RSA;
            }
            finally
            {
                // Runs on every return path, including the early null returns. Closing the reader
                // also closes the MemoryStream.
                binr.Close();
            }

        }          
        
        /// <summary>
        /// Bad base64 returns null, but parse errors such as reading past the end still propagate.
        /// </summary>
        public static RSACryptoServiceProvider CryptoServiceProviderFromPublicKeyInfo(string base64EncodedKey)
        {
            try
            {
                return CryptoServiceProviderFromPublicKeyInfo(Convert.FromBase64String(base64EncodedKey));
            } 
            catch (FormatException) {}
            return null;
        }
    }
}

/// <summary>
/// Verifies a purchase receipt against its base64 signature using the configured public key, RSA
/// and SHA-1.
/// </summary>
public class InAppChecker
{
    public static bool IsValid(string receipt, string signature)
    {
        bool isValid = false;

        try
        {
            // The signature must cover exactly these ASCII bytes, so the receipt must reach this
            // method unchanged.
            byte[] receiptBytes = Encoding.ASCII.GetBytes(receipt);
            // Backslashes are removed before decoding, so an escaped "\/" becomes "/".
            byte[] signatureBytes = Convert.FromBase64String(signature.Replace("\\", string.Empty));
            Configuration conf = Configurator.Instance.CurrentConfiguration;
            // If the key cannot be loaded, rsaCsp is null. The call then throws and the result
            // stays false.
            using (var rsaCsp = PublicKeyConvert.PEMKeyLoader.CryptoServiceProviderFromPublicKeyInfo(conf.unibillKey))
            {
                isValid = rsaCsp.VerifyData(receiptBytes, "SHA1", signatureBytes);
            }
        }
        catch (Exception)
        {
            Debug.LogWarning("Cheater detected: " + DataModel.PlayerInfo.UID);
        }

        return isValid;
    }
}
