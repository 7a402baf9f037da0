/*
 * Checks that text encrypted with one password and user name decrypts only with that same pair,
 * and that empty or null input gives back an empty string.
 */
using System.Security.Cryptography;
using Xunit;

namespace Password_Manager.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void EncryptedTextComesBackOnlyWithTheSamePasswordAndUserName()
        {
            Security security = new Security();
            string plain = "Grüße, пароль 密码";

            string cipher = security.EncryptAES(plain, "s3cret", "alice");

            Assert.NotEqual(plain, cipher);
            Assert.Equal(plain, security.DecryptAES(cipher, "s3cret", "alice"));
            string wrong = null;
            // A wrong password may throw or may return garbage, and the test accepts either
            // outcome. If it throws, wrong stays null, which still differs from plain.
            try { wrong = security.DecryptAES(cipher, "other", "alice"); }
            catch (CryptographicException) { }
            Assert.NotEqual(plain, wrong);
        }

        [Fact]
        public void EmptyInputGivesEmptyStringBothWays()
        {
            Security security = new Security();

            Assert.Equal(string.Empty, security.EncryptAES("", "s3cret", "alice"));
            Assert.Equal(string.Empty, security.DecryptAES(null, "s3cret", "alice"));
        }
    }
}
