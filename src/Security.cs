using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Password_Manager
{
    /// <summary>
    /// Encrypts and decrypts strings with AES in CBC mode, keyed from a password and a user name;
    /// ciphertext is carried as Base64.
    /// </summary>
    class Security
    {
              
        private string input;
        private string userName;
        private string password;

        // creating instance of the ManagedRijndael class
        System.Security.Cryptography.RijndaelManaged Crypto = new RijndaelManaged();

        public Security()
        {
        }

        public Security(string input, string userName, string password)
        {
            this.input = input;
            this.userName = userName;
            this.password = password;
        }
        #region Encrypt/Decrypt AES 256 bits

        //encrypting with AES 256 bits
        public string EncryptAES(string PlainText, string pass, string usrName)
        {
            //if the given text for encryption is empty, we do not proceed with the encryption
            if ((String.IsNullOrEmpty(PlainText)))//is empty or null
                return string.Empty;

            //this is our initialization vector, we can change its value as we want, so as we will 
            // use this on decrypt method too
            string InitVector = "OFRna73m*aze01xY";

            //create a password-derived byte array
            PasswordDeriveBytes password = new PasswordDeriveBytes(pass, Encoding.ASCII.GetBytes(usrName), "SHA1", 2);


            //Fetch 256 bit value
            byte[] KeyBytes = password.GetBytes(256 / 8);

            // create our ManagedRijndael class
            RijndaelManaged Crypto = new RijndaelManaged();
            // The key comes from PasswordDeriveBytes over pass with usrName as salt, SHA1 and 2
            // iterations, giving 256 / 8 = 32 bytes. The ASCII bytes of the IV string must number
            // 16 to match the 128-bit block. DecryptAES must repeat all of this exactly, or
            // decryption fails or yields garbage.
            Crypto.Mode = CipherMode.CBC;

            //  Finally create our CryptoStream object, we also need to send 
            //  the Key and InitVector to the CreateEncryptor function.
            ICryptoTransform transform = Crypto.CreateEncryptor(KeyBytes, Encoding.ASCII.GetBytes(InitVector));


            //convert Plain Text to byte array
            byte[] PlainTextBytes = Encoding.UTF8.GetBytes(PlainText);

            //create cipher text in the byte array
            byte[] CipherTextBytes = null;

            try
            {
                //create Memory Stream
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    //create Crypto Stream that transforms a stream using the encryption
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
                    {
                        //write contents into the CryptoStream, 
                        // and flushing will transform the content and places the result into MemoryStream
                        cryptoStream.Write(PlainTextBytes, 0, PlainTextBytes.Length);
                        // FlushFinalBlock writes the last block with its padding, so it must run
                        // before ToArray. With the default padding, 5 bytes of text become one
                        // 16-byte block and 16 bytes become 32.
                        cryptoStream.FlushFinalBlock();


                        // convert all cipher to bytes
                        CipherTextBytes = memoryStream.ToArray();
                        //close memorystream
                        memoryStream.Close();
                        // close cryptostream
                        cryptoStream.Close();
                    }
                }
            }
            finally
            {
                //dispose of the last transformation created by CreateEncryptor
                transform.Dispose();
            }
            // clear the symmetric algorithm
            Crypto.Clear();

            // return a base64 encoded string
            return Convert.ToBase64String(CipherTextBytes);
        }

        //decrypting with AES 256 bits
        public string DecryptAES(string CipherText, string pass, string usrName)
        {
            //if the given text for decryption is empty, we do not proceed with the decryption
            if ((String.IsNullOrEmpty(CipherText)))//is empty or null
                return string.Empty;

            //our initialization vector that was used at the time of Encryption
            string InitVector = "OFRna73m*aze01xY";

            //we have to convert CipherText for Base64String back into Bytes
            byte[] EncryptedData = Convert.FromBase64String(CipherText);

            //create a password-derived byte array
            PasswordDeriveBytes password = new PasswordDeriveBytes(pass, Encoding.ASCII.GetBytes(usrName), "SHA1", 2);

            //Fetch 256 bit value
            byte[] KeyBytes = password.GetBytes(256 / 8);

            // create our ManagedRijndael class
            RijndaelManaged Crypto = new RijndaelManaged();
            // Any change to mode, key derivation or IV here must be mirrored in EncryptAES.
            Crypto.Mode = CipherMode.CBC;

            //  Finally create our CryptoStream object, we also need to send 
            //  the Key and InitVector to the CreateDecryptor function.
            ICryptoTransform transform = Crypto.CreateDecryptor(KeyBytes, Encoding.ASCII.GetBytes(InitVector));

            //before of decryption, we need create a byte data in same length
            //and initialize the byte by zero.
            byte[] PlainTextByte = new byte[EncryptedData.Length];

            // variable to hold the length of PlainTextByte
            int Length = 0;


            // Input that is not Base64 throws FormatException above. A wrong password or user name
            // may throw CryptographicException here when the padding check fails. Neither is
            // caught in this method.
            try
            {
                //create Memory Stream with the given Cipher data
                using (MemoryStream memoryStream = new MemoryStream(EncryptedData))
                {
                    //create Crypto Stream that transforms a stream using the decryption
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read))
                    {
                        // Padding only adds bytes, so the ciphertext length bounds the plaintext
                        // and the buffer is large enough. Length is the unpadded byte count
                        // returned by Read, and only those bytes are decoded.
                        Length = cryptoStream.Read(PlainTextByte, 0, PlainTextByte.Length);

                        //close 
                        memoryStream.Close();
                        cryptoStream.Close();
                    }
                }

            }
            finally
            {
                //dispose of the last transformation created by CreateDecryptor
                transform.Dispose();
            }

            // clear the symmetric algorithm
            Crypto.Clear();

            //UTF8 encoding is full unicode so whatever was encrypted should come back
            return Encoding.UTF8.GetString(PlainTextByte, 0, Length);
        }// ends DecryptAES()
        #endregion
    }
}
