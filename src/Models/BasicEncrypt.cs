/*
 * Converts strings to and from the Base64 form of their ASCII bytes.
 */
using System;
using System.Text;

namespace LicenseControlLib.Models
{
    public class BasicEncrypt
    {
        public static string DecryptString(string encrString)
        {
            try
            {
                byte[] b = Convert.FromBase64String(encrString);
                return Encoding.ASCII.GetString(b);
            }
            catch (FormatException)
            {
                // Input that is not valid Base64 returns an empty string instead of throwing.
                return "";
            }
        }

        public static string EncryptString(string strEncrypted)
        {
            // Characters outside ASCII become '?' before encoding, so they do not round-trip.
            return Convert.ToBase64String(Encoding.ASCII.GetBytes(strEncrypted));
        }
    }
}
