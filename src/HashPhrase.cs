using System;
using System.Security.Cryptography;
using System.Text;

namespace Password_Manager
{
    class HashPhrase
    {
        //hashing the passphrase into a short value that fits as the Access database password
        public string ShortHash(string phrase)
        {
            using (SHA256 sha = SHA256.Create())
            {
                //SHA-256 of the UTF-8 passphrase
                byte[] HashBytes = sha.ComputeHash(Encoding.UTF8.GetBytes(phrase));

                //as lowercase hex, keeping the first 20 characters (the longest Access password)
                return BitConverter.ToString(HashBytes).Replace("-", "").ToLowerInvariant().Substring(0, 20);
            }
        }
    }
}
