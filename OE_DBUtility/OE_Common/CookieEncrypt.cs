using System;
using System.Web;

namespace OE_Common
{
    /// <summary>
    /// Cookies whose values are stored as EncryptString.Encrypt(value, defaultKey).
    /// </summary>
    public static class CookieEncrypt
    {
        /// <summary>
        /// Returns null when the request has no such cookie.
        /// </summary>
        public static string GetCookieValue(string name)
        {
            HttpCookie cookie = HttpContext.Current.Request.Cookies[name];
            return cookie == null ? null : cookie.Value;
        }

        public static string GetEncryptedCookieValue(string name)
        {
            string value = GetCookieValue(name);
            // Null or empty values are returned undecrypted. Decrypt always uses defaultKey, which
            // matches the setters below.
            return string.IsNullOrEmpty(value) ? value : EncryptString.Decrypt(value);
        }

        public static void SetEncryptedCookie(string name, string value)
        {
            // Set replaces any cookie of the same name on the response. Without Expires it is a
            // session cookie.
            HttpContext.Current.Response.Cookies.Set(new HttpCookie(name, EncryptString.Encrypt(value, EncryptString.defaultKey)));
        }

        public static void SetEncryptedCookie(string name, string value, DateTime expires)
        {
            HttpCookie cookie = new HttpCookie(name, EncryptString.Encrypt(value, EncryptString.defaultKey));
            cookie.Expires = expires;
            HttpContext.Current.Response.Cookies.Set(cookie);
        }
    }
}
