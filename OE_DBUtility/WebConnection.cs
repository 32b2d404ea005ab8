/*
 * Reads connection strings from the application's appSettings and, when encryption is switched on,
 * fills in the stored password after decrypting it.
 */
using System.Configuration;

namespace OE_DBUtility
{
    public class WebConnection
    {
        /// <summary>
        /// 获取连接字符串
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                string connectionString = ConfigurationManager.AppSettings["OE_ConnectionString"];
                string encry = ConfigurationManager.AppSettings["OE_ConStringEncrypt"];
                // Only the exact text "true" enables this; the stored string is then used as a
                // format string, so its {0} placeholder receives the decrypted OE_Password value.
                if (encry == "true")
                {
                    string encryptPassword = ConfigurationManager.AppSettings["OE_Password"];
                    connectionString = string.Format(connectionString, OE_Common.EncryptString.Decrypt(encryptPassword));
                }
                return connectionString;
            }
        }

        /// <summary>
        /// 根据名称获取连接字符串
        /// </summary>
        public static string GetConnectionString(string configName)
        {
            // Same steps as ConnectionString, but for any key; a missing key returns null, or
            // throws inside string.Format when encryption is on.
            string connectionString = ConfigurationManager.AppSettings[configName];
            string encry = ConfigurationManager.AppSettings["OE_ConStringEncrypt"];
            if (encry == "true")
            {
                string encryptPassword = ConfigurationManager.AppSettings["OE_Password"];
                connectionString = string.Format(connectionString, OE_Common.EncryptString.Decrypt(encryptPassword));
            }
            return connectionString;
        }
    }
}
