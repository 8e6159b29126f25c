using System.Configuration;

namespace FT.iNetNet
{
    /// <summary>
    /// Both are read once. Their UTF-8 byte lengths must suit AES when passed to DecryptAES.
    /// </summary>
    public class PGConfigManager
    {
        /// <summary>
        /// Federal Bank's AES key and IV
        /// </summary>
        public static readonly string PG_FED_ENCRYPTION_KEY = ConfigurationManager.AppSettings["PG_FED_ENCRYPTION_KEY"];
        public static readonly string PG_FED_ENCRYPTION_IV = ConfigurationManager.AppSettings["PG_FED_ENCRYPTION_IV"];
    }
}
