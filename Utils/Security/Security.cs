using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace Utils.Security
{
    public class Security
    {
        /// <summary>
        /// One generator instance is shared by all calls.
        /// </summary>
        static readonly RNGCryptoServiceProvider secureRNG = new RNGCryptoServiceProvider();

        /// <summary>
        /// The salt is saltLength random bytes (at least 8, as PBKDF2 asks) returned as Base64, so 16
        /// bytes give 24 characters.
        /// To verify, rehash with the stored salt through the overload below.
        /// </summary>
        public static void HashPassword(string password, int saltLength, out string hashedPassword, out string salt)
        {
            //create the salt
            byte[] saltBytes = new byte[saltLength];
            secureRNG.GetBytes(saltBytes);

            //create the hashed password
            HashPassword(password, saltBytes, out hashedPassword);

            //need to send out the salt
            salt = Convert.ToBase64String(saltBytes);
        }

        public static void HashPassword(string password, string salt, out string hashedPassword)
        {
            byte[] saltBytes = Convert.FromBase64String(salt);
            HashPassword(password, saltBytes, out hashedPassword);
        }

        /// <summary>
        /// Iterations of PBKDF2 with HMAC-SHA256, so that each guess at a leaked hash is slow.
        /// </summary>
        const int PasswordHashIterations = 600000;

        /// <summary>
        /// PBKDF2 over the UTF-8 password bytes and the salt, 32 bytes as Base64; changing the
        /// encoding or the iterations changes every stored hash.
        /// </summary>
        static void HashPassword(string password, byte[] saltBytes, out string hashedPassword)
        {
            byte[] plainBytes = Encoding.UTF8.GetBytes(password);

            //derive the key from the password and the salt
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(plainBytes, saltBytes, PasswordHashIterations, HashAlgorithmName.SHA256))
                hashedPassword = Convert.ToBase64String(pbkdf2.GetBytes(32));
        }

        /// <summary>
        /// Uses ASCII, unlike the UTF-8 password path, so the same text can hash differently
        /// through the two routes.
        /// </summary>
        public static string Hash(string plainText)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(plainText);
            return Hash(bytes);
        }

        public static string Hash(byte[] bytes)
        {
            SHA256 sha256 = System.Security.Cryptography.SHA256.Create();
            byte[] hashBuffer = sha256.ComputeHash(bytes);
            // A SHA-256 digest is 32 bytes, always 44 Base64 characters.
            return Convert.ToBase64String(hashBuffer);
        }
    }
}
