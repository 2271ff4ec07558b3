/*
 * Encrypts a text file into a header line and a base-64 body, and reads it back. EncryptTextFile
 * joins the lines, derives the two keys from the key and a fresh random salt, encrypts under a new
 * IV and appends an HMAC. ReadAndDecryptTextFileLines checks the header and length, derives the
 * same keys from the stored salt, verifies the HMAC before decrypting, and splits the text back
 * into lines. Both report problems in the caller's list and return false or an empty array.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CatalogueBasedPricing.DataEncryption
{
    /// <summary>
    /// Encrypts text files (appliance catalogues) with a key, the licence feature number, and reads them back.
    /// The file is a header line and the base-64 of: salt (16 bytes), IV (16), the AES-256 cipher text of the UTF-8
    /// text, and an HMAC-SHA256 (32) of what precedes it. Both AES and HMAC keys are derived from the key and the salt.
    /// </summary>
    public static class FileEncryptionProcessor
    {
        /// <summary>
        /// The reader requires this, trimmed, as the file's first line.
        /// </summary>
        private const string Header = "ARTIQUOTE-ENCRYPTED-TEXT-1";
        private const int SaltLength = 16;
        private const int IvLength = 16;
        /// <summary>
        /// This is the SHA-256 output size, so any readable body is at least 64 bytes.
        /// </summary>
        private const int MacLength = 32;

        /// <summary>
        /// Any extra lines are appended after the input file's lines before encryption.
        /// </summary>
        public static bool EncryptTextFile(string inputFilePath, string outputFilePath, string key, List<string> errors, IEnumerable<string> extraLines = null)
        {
            if (string.IsNullOrEmpty(key))
            {
                errors.Add("No encryption key given.");
                return false;
            }

            try
            {
                var lines = File.ReadAllLines(inputFilePath).Concat(extraLines ?? Enumerable.Empty<string>());
                // Lines are joined with the platform newline, which is also what the reader splits
                // on.
                var plainBytes = Encoding.UTF8.GetBytes(string.Join(Environment.NewLine, lines));
                // A new salt for each file gives different keys each time, so the same text never
                // encrypts to the same body twice.
                var salt = new byte[SaltLength];
                using (var random = RandomNumberGenerator.Create())
                    random.GetBytes(salt);
                DeriveKeys(key, salt, out var aesKey, out var macKey);

                byte[] body;
                using (var aes = Aes.Create())
                {
                    aes.Key = aesKey;
                    // A fresh IV is generated and stored in the body after the salt, which the
                    // reader relies on.
                    aes.GenerateIV();
                    using (var encryptor = aes.CreateEncryptor())
                    {
                        var cipherBytes = encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length);
                        body = salt.Concat(aes.IV).Concat(cipherBytes).ToArray();
                    }
                }

                // The MAC covers salt, IV and cipher text, so a change to any of them fails the
                // reader's check.
                using (var hmac = new HMACSHA256(macKey))
                    body = body.Concat(hmac.ComputeHash(body)).ToArray();

                var outputFolder = Path.GetDirectoryName(Path.GetFullPath(outputFilePath));
                Directory.CreateDirectory(outputFolder);
                // InsertLineBreaks wraps the base-64 across lines; the reader trims and joins them
                // again.
                File.WriteAllText(outputFilePath, Header + Environment.NewLine + Convert.ToBase64String(body, Base64FormattingOptions.InsertLineBreaks) + Environment.NewLine);
                return true;
            }
            catch (Exception exception)
            {
                errors.Add($"Could not encrypt \"{inputFilePath}\" to \"{outputFilePath}\": {exception.Message}");
                return false;
            }
        }

        /// <summary>
        /// Reads an encrypted text file with its key.
        /// </summary>
        /// <returns>The file's lines; none, with the problem in <paramref name="errors"/>, when it can't be read with the key.</returns>
        public static string[] ReadAndDecryptTextFileLines(string filePath, string key, List<string> errors)
        {
            try
            {
                var fileLines = File.ReadAllLines(filePath);
                // The file is rejected before any key work when the first line isn't the header.
                if (fileLines.Length == 0 || fileLines[0].Trim() != Header)
                {
                    errors.Add($"\"{filePath}\" is not an encrypted text file.");
                    return new string[0];
                }

                // Every line after the header is trimmed and joined before decoding; bad base-64
                // reaches the catch below.
                var body = Convert.FromBase64String(string.Concat(fileLines.Skip(1).Select(l => l.Trim())));
                if (body.Length < SaltLength + IvLength + MacLength)
                {
                    errors.Add($"\"{filePath}\" is too short to be an encrypted text file.");
                    return new string[0];
                }

                var salt = body.Take(SaltLength).ToArray();
                // A null key is treated as an empty one.
                DeriveKeys(key ?? "", salt, out var aesKey, out var macKey);
                var signedLength = body.Length - MacLength;
                using (var hmac = new HMACSHA256(macKey))
                {
                    var mac = hmac.ComputeHash(body, 0, signedLength);
                    // The MAC is checked before decrypting, so a wrong key is reported as such
                    // rather than as a padding error.
                    if (!mac.SequenceEqual(body.Skip(signedLength)))
                    {
                        errors.Add($"\"{filePath}\" cannot be decrypted with key {key}: the key is wrong or the file is damaged.");
                        return new string[0];
                    }
                }

                using (var aes = Aes.Create())
                {
                    aes.Key = aesKey;
                    aes.IV = body.Skip(SaltLength).Take(IvLength).ToArray();
                    using (var decryptor = aes.CreateDecryptor())
                    {
                        var offset = SaltLength + IvLength;
                        // The cipher text lies between the IV and the MAC.
                        var plainBytes = decryptor.TransformFinalBlock(body, offset, signedLength - offset);
                        return Encoding.UTF8.GetString(plainBytes).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                    }
                }
            }
            catch (Exception exception)
            {
                // Read errors and decode or decrypt errors are reported here, with an empty
                // result.
                errors.Add($"Could not decrypt \"{filePath}\": {exception.Message}");
                return new string[0];
            }
        }

        /// <summary>
        /// PBKDF2 with 10,000 iterations. The two 32-byte reads come from one stream, so the AES
        /// key must be taken first and the MAC key second, on both sides.
        /// </summary>
        private static void DeriveKeys(string key, byte[] salt, out byte[] aesKey, out byte[] macKey)
        {
            using (var derivation = new Rfc2898DeriveBytes(key, salt, 10000))
            {
                aesKey = derivation.GetBytes(32);
                macKey = derivation.GetBytes(32);
            }
        }
    }
}
