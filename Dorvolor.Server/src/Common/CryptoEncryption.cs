/*
 * Encrypts or decrypts with Rijndael, deriving a 256-bit key and a 128-bit IV from a password and
 * salt with PasswordDeriveBytes. The four Crypt overloads differ in where the salt comes from, a
 * fixed array or the ASCII bytes of a salt string, and in the payload: strings travel as UTF-16
 * plain text and Base64 cipher text, byte arrays pass through raw. Decryption works only with the
 * same overload family, password and salt used to encrypt, and a transformation failure returns
 * null instead of throwing.
 */
namespace Dorvolor.Server.Common {
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.IO;
    
    public static class CryptoEncryption {

        public static string Crypt(string data, string password, bool encrypt) {
            var saltValueBytes = new byte[] { 0x01, 0x02, 0x03, 0x04,
                0x05, 0x06, 0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c, 0x0d };
            var key = new PasswordDeriveBytes(password, saltValueBytes);

            var rijndaelAlg = Rijndael.Create();
            // The key takes the first 32 derived bytes and the IV the next 16; changing this order
            // or these counts would make existing cipher text unreadable.
            rijndaelAlg.Key = key.GetBytes(32);
            rijndaelAlg.IV = key.GetBytes(16);

            var transform = encrypt ? rijndaelAlg.CreateEncryptor() : rijndaelAlg.CreateDecryptor();

            var msTarget = new MemoryStream();

            var csTransform = new CryptoStream(msTarget, transform, CryptoStreamMode.Write);
            byte[] sourceBytes;

            if (encrypt) {
                sourceBytes = Encoding.Unicode.GetBytes(data);
            } else {
                // Invalid Base64 throws here, before the try, so it reaches the caller rather than
                // becoming null.
                sourceBytes = Convert.FromBase64String(data);
            }

            try {
                csTransform.Write(sourceBytes, 0, sourceBytes.Length);
                // Closing writes the final padded block; with default PKCS7 padding and 16-byte
                // blocks, "12" is 4 UTF-16 bytes, encrypts to 16 bytes and returns as 24 Base64
                // characters.
                csTransform.Close();

                if (encrypt) {
                    return Convert.ToBase64String(msTarget.ToArray());
                } else {
                    return Encoding.Unicode.GetString(msTarget.ToArray());
                }
            } catch {
                // A wrong password or corrupt data fails the padding check on Close and ends up
                // here as null.
                return null;
            }
        }

        public static byte[] Crypt(byte[] u8_Data, string s_Password, bool b_Encrypt) {
            byte[] saltValueBytes = new byte[] { 0x0d, 0x0c, 0x0b, 0x0a, 
                0x09, 0x08, 0x07, 0x06, 0x05, 0x04,
                0x03, 0x02, 0x01 };
            PasswordDeriveBytes key = new PasswordDeriveBytes(s_Password, saltValueBytes);

            Rijndael rijndaelAlg = Rijndael.Create();
            rijndaelAlg.Key = key.GetBytes(32);
            rijndaelAlg.IV = key.GetBytes(16);

            ICryptoTransform transform = (b_Encrypt == true) ? rijndaelAlg.CreateEncryptor() : rijndaelAlg.CreateDecryptor();

            MemoryStream msTarget = new MemoryStream();

            CryptoStream csTransform = new CryptoStream(msTarget, transform, CryptoStreamMode.Write);

            try {
                // A null array fails on its Length inside the try, so it also returns null.
                csTransform.Write(u8_Data, 0, u8_Data.Length);
                csTransform.Close();
                return msTarget.ToArray();
            } catch {
                return null;
            }
        }

        public static string Crypt(string salt, string data, string password, bool encrypt) {
            // Each non-ASCII character in the salt becomes '?', so salts differing only in such
            // characters derive the same key; a null salt throws before the try.
            var saltValueBytes = Encoding.ASCII.GetBytes(salt);
            var key = new PasswordDeriveBytes(password, saltValueBytes);

            var rijndaelAlg = Rijndael.Create();
            rijndaelAlg.Key = key.GetBytes(32);
            rijndaelAlg.IV = key.GetBytes(16);

            var transform = encrypt ? rijndaelAlg.CreateEncryptor() : rijndaelAlg.CreateDecryptor();

            var msTarget = new MemoryStream();

            var csTransform = new CryptoStream(msTarget, transform, CryptoStreamMode.Write);
            byte[] sourceBytes;

            if (encrypt) {
                sourceBytes = Encoding.Unicode.GetBytes(data);
            } else {
                sourceBytes = Convert.FromBase64String(data);
            }

            try {
                csTransform.Write(sourceBytes, 0, sourceBytes.Length);
                csTransform.Close();

                if (encrypt) {
                    return Convert.ToBase64String(msTarget.ToArray());
                } else {
                    return Encoding.Unicode.GetString(msTarget.ToArray());
                }
            } catch {
                return null;
            }
        }

        public static byte[] Crypt(string salt, byte[] u8_Data, string s_Password, bool b_Encrypt) {
            byte[] saltValueBytes = Encoding.ASCII.GetBytes(salt);
            PasswordDeriveBytes key = new PasswordDeriveBytes(s_Password, saltValueBytes);

            Rijndael rijndaelAlg = Rijndael.Create();
            rijndaelAlg.Key = key.GetBytes(32);
            rijndaelAlg.IV = key.GetBytes(16);

            ICryptoTransform transform = (b_Encrypt == true) ? rijndaelAlg.CreateEncryptor() : rijndaelAlg.CreateDecryptor();

            MemoryStream msTarget = new MemoryStream();

            CryptoStream csTransform = new CryptoStream(msTarget, transform, CryptoStreamMode.Write);

            try {
                csTransform.Write(u8_Data, 0, u8_Data.Length);
                csTransform.Close();
                return msTarget.ToArray();
            } catch {
                return null;
            }
        }
    }
}
