/*
 * Converts between a LicenseInfo and its key text. GetKey serialises the object to XML and
 * encrypts it with the fixed KeyHash; GetLicense decrypts with the same KeyHash and deserialises.
 * A key made with another key text, or whose XML no longer matches LicenseInfo's shape, fails with
 * an exception instead of giving a licence.
 */
using System.IO;
using System.Xml.Serialization;

namespace LicenseControl.DI
{
    /// <summary>
    /// A licence key is the licence's fields serialised and encrypted; GetLicense is the exact
    /// inverse of GetKey.
    /// </summary>
    public static class LicenseInfoService
    {
        private const string KeyHash = "LICENSE_KEY_HASH_PLACEHOLDER";

        /// <summary>
        /// Built once and reused, because building an XmlSerializer is costly.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(LicenseInfo));

        public static LicenseInfo GetLicense(string key)
        {
            using (var reader = new StringReader(LicenseServiceEncryptAndDecrypt.Decrypt(key, KeyHash)))
            {
                return (LicenseInfo)Serializer.Deserialize(reader);
            }
        }

        public static string GetKey(LicenseInfo licenseInfo)
        {
            using (var writer = new StringWriter())
            {
                Serializer.Serialize(writer, licenseInfo);
                return LicenseServiceEncryptAndDecrypt.Encrypt(writer.ToString(), KeyHash);
            }
        }
    }
}
