using System;
using System.Configuration;
using System.Text;
using System.Web;

namespace Ixlelin.Framework
{
    public static class ZZGeneral
    {
        public static string Base64Encoder(string cText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
        }

        /// <summary>
        /// The connection string that the site's appSettings DbName names
        /// </summary>
        public static string DbName()
        {
            return ConfigurationManager.AppSettings["DbName"] ?? "";
        }

        /// <summary>
        /// A value of the current request (form or query string), "" when absent
        /// </summary>
        public static string XRequest(string cName)
        {
            return HttpContext.Current == null ? "" : HttpContext.Current.Request[cName] ?? "";
        }
    }
}
