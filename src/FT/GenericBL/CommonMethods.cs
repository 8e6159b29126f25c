/*
 * Logs a bank's reply through LogWriter under the PG category, then turns every posted name and
 * value into HTML-encoded rows of a two-column table.
 */
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace FT.GenericBL
{
    public class CommonMethods
    {
        /// <summary>
        /// Logs the bank's response and returns its fields as an HTML table
        /// </summary>
        public static string ProcessBankResponse(string strPage, string strBankCode, NameValueCollection dsCol, string strReferrer)
        {
            // Only the STATUS field goes into the log; a reply without a STATUS key gives null,
            // which joins into the message as empty text.
            LogWriter.WriteLog(strPage, "ProcessBankResponse", "Bank :" + strBankCode + " || Referrer :" + strReferrer + " || STATUS :" + dsCol["STATUS"], "PG");
            StringBuilder sbHtml = new StringBuilder("<table>");
            foreach (string strKey in dsCol.AllKeys)
            {
                sbHtml.Append("<tr><td>" + HttpUtility.HtmlEncode(strKey) + "</td><td>" + HttpUtility.HtmlEncode(dsCol[strKey]) + "</td></tr>");
            }
            return sbHtml.Append("</table>").ToString();
        }
    }
}
