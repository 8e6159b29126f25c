using System.Configuration;

namespace FT.GenericBL
{
    /// <summary>
    /// Settings are read once at type initialization; a missing key leaves the field null.
    /// </summary>
    public class GenericConfigManager
    {
        /// <summary>
        /// Name of the payment-gateway connection string
        /// </summary>
        public static readonly string PG_CONN_STRING = ConfigurationManager.AppSettings["PG_CONN_STRING"];
    }
}
