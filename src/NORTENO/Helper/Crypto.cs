using System;
using System.Security.Cryptography;

namespace NORTENO.Helper
{
    public static class Crypto
    {
        /// <summary>
        /// PBKDF2 over a new random salt: the hex text of salt and hash, so each call differs.
        /// </summary>
        public static string HashPassword(string password)
        {
            using (var derive = new Rfc2898DeriveBytes(password ?? "", 16, 10000))
            {
                var bytes = new byte[48];
                Buffer.BlockCopy(derive.Salt, 0, bytes, 0, 16);
                Buffer.BlockCopy(derive.GetBytes(32), 0, bytes, 16, 32);
                return BitConverter.ToString(bytes).Replace("-", "");
            }
        }
    }
}
