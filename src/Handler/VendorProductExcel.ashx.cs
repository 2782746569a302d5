/*
 * HTTP handler whose ProcessRequest writes nothing, so each request gets an empty response.
 */
using System.Web;
using System.Web.Configuration;
using ClosedXML.Excel;

namespace GroceryStore.Handler
{
    public class VendorProductExcel : IHttpHandler
    {

        private static string userDocsBaseFolder;

        /// <summary>
        /// Every new instance reassigns the static folder name; IsReusable true lets one instance
        /// serve many requests.
        /// </summary>
        public VendorProductExcel()
        {
            userDocsBaseFolder = "PersonalDocs";
        }

        public bool IsReusable
        {
            get
            {
                return true;
            }
        }

        public void ProcessRequest(HttpContext context)
        {
        }
    }
}
