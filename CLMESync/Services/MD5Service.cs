/*
 * Computes MD5 digests as Base64 strings, either of a file's bytes read from disk or of text
 * encoded with an encoding the caller chooses.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CLMESync.Services
{
    public static class MD5Service
    {
        public static string GetMD5Hash(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                using (var md5 = MD5.Create())
                {
                    // The digest is Base64 rather than hex, so it can equal the ContentMD5 strings
                    // that blobs carry.
                    return Convert.ToBase64String(md5.ComputeHash(stream));
                }
            }
        }

        /// <summary>
        /// On encoding issues we will discontinue
        /// </summary>
        public static string GetMD5HashForString(string text, Encoding encoding)
        {
            try
            {
                // Blank or whitespace-only text is treated as an error. That error, and any
                // encoding failure, end in a null result rather than an exception.
                if (string.IsNullOrWhiteSpace(text))
                {
                    throw new Exception("Cannot get MD5 - argument is null");
                }
                using (var md5 = MD5.Create())
                {
                    return Convert.ToBase64String(md5.ComputeHash(encoding.GetBytes(text)));
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
