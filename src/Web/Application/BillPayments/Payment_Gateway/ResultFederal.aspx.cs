/*
 * Handles the browser's return from the Federal payment gateway on the first load of this page.
 * The encrypted "encresp" value is read from the query string or, failing that, from the posted
 * form, then decrypted with the AES key and IV from configuration and parsed as name=value pairs.
 * An HMAC-SHA256 is recomputed over selected response fields, using a key read from the bank
 * mapping table, and compared with the gateway's RESP_HASH. A STATUS of SUCCESS or FAIL is added
 * before CommonMethods.ProcessBankResponse builds the HTML for the status div. Missing keys, a
 * missing response or an exception inside the try block are logged and redirect to Error.aspx.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using FT;
using FT.GenericBL;
using System.Collections.Specialized;
using Microsoft.Practices.EnterpriseLibrary.Data;
using FT.iNetNet;
public class PaymentGateway_ResultFederal : FT.BasePageUI, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlHead HEAD1;
    protected HtmlGenericControl divIDBITransactionStatus;
    protected HtmlTextArea lblIDBITransactionStatus;
    protected HtmlForm Form1;

    /// <summary>
    /// HASH key variable
    /// </summary>
    public string strFederalHMACKey = string.Empty;
    /// <summary>
    /// Pipe-joined PID, PRN, ITC, AMT, BID and PAID values that are signed by the HMAC.
    /// </summary>
    public string strDataForHash = string.Empty;
    public string strHASHData = string.Empty;
    public string strPaymentStatus = string.Empty;
    public string strRespHashData = string.Empty;
    public string strResponse = string.Empty;
    public string strEncResponse = string.Empty;
    /// <summary>
    /// True only when the computed hash exactly matches the RESP_HASH value the gateway sent.
    /// </summary>
    public bool bHASHVerified;
    protected DefaultProfile Profile
    {
        get
        {
            return this.Context.Profile as DefaultProfile;
        }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return this.Context.ApplicationInstance as ASP.global_asax;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        // Postbacks skip all processing; only the initial request handles the gateway response.
        if (!IsPostBack)
        {
            // Created outside the try block, so the catch below does not cover a failure here.
            Database _dbPG = DatabaseFactory.CreateDatabase(GenericConfigManager.PG_CONN_STRING, true);
            DataSet dsFedKeys = new DataSet();
            try
            {
                LogWriter.WriteLog("ResultFederal.aspx", "Page_Load", Convert.ToString(Request.UrlReferrer), "PG");
                NameValueCollection dsCol = new NameValueCollection();
                // The values are mapped to the key names by position, and the loop stops at the
                // shorter list: "a|b|c" gives HostMsgID=a, BrokerId=b and ClientId=c, and any
                // tokens past MsgId are dropped.
                if (Request.QueryString["Response"] != null)
                {
                    strResponse = Request.QueryString["Response"];
                    string strKeys = "HostMsgID|BrokerId|ClientId|CustomerAccountNo|MsgType|ActualAmount|Success|ErrorCode|MsgId";
                    string[] strTokens = strResponse.Split('|');
                    string[] strKey = strKeys.Split('|');
                    for (int i = 0; i < strTokens.Length && i < strKey.Length; i++)
                    {
                        dsCol.Add(strKey[i], strTokens[i]);
                    }
                }
                else if (Request.QueryString != null && Request.QueryString.Count > 0)
                {
                    strEncResponse = Convert.ToString(Request.QueryString["encresp"]);
                    LogWriter.WriteLog("ResultFederal.aspx", "Page_Load", "Federal Encrypted QS Response :" + strEncResponse, "PG");
                }
                else if (Request.Form != null && Request.Form.Count > 0)
                {
                    strEncResponse = Convert.ToString(Request.Form["encresp"]);
                    LogWriter.WriteLog("ResultFederal.aspx", "Page_Load", "Federal Encrypted Form Response :" + strEncResponse, "PG");
                }

                if (!string.IsNullOrEmpty(strEncResponse))
                {
                    // Decryption goes ahead only when both the key and the IV are non-empty.
                    if (PGConfigManager.PG_FED_ENCRYPTION_KEY != null && PGConfigManager.PG_FED_ENCRYPTION_KEY.Length > 0
                            && PGConfigManager.PG_FED_ENCRYPTION_IV != null && PGConfigManager.PG_FED_ENCRYPTION_IV.Length > 0)
                    {
                        string key = PGConfigManager.PG_FED_ENCRYPTION_KEY;
                        string iv = PGConfigManager.PG_FED_ENCRYPTION_IV;
                        // "FED" selects the Federal mapping, and the two other filters are passed
                        // as empty strings.
                        dsFedKeys = _dbPG.ExecuteDataSet("stp_GetBankProductMappingDetails", new object[] { "FED", "", "" });
                        if (dsFedKeys.Tables.Count > 0 && dsFedKeys.Tables[0].Rows.Count > 0)
                        {
                            strFederalHMACKey = Convert.ToString(dsFedKeys.Tables[0].Rows[0]["sATOMRequestHASHKey"]);
                        }
                        
                        string decResp = GenericMethods.DecryptAES(strEncResponse, key, iv);
                        LogWriter.WriteLog("ResultFederal.aspx", "Page_Load", "Federal Decrypted Response :" + decResp, "PG");

                        // Replaces any collection built earlier with the decrypted pairs.
                        dsCol = HttpUtility.ParseQueryString(decResp);

                        strPaymentStatus = Convert.ToString(dsCol["PAID"]);
                        strRespHashData = Convert.ToString(dsCol["RESP_HASH"]);

                        // For PID=P1, PRN=R1, ITC=I, AMT=10.00, BID=B1 and PAID=Y this gives
                        // "P1|R1|I|10.00|B1|Y"; a missing field leaves an empty slot between the
                        // pipes.
                        strDataForHash = Convert.ToString(dsCol["PID"]) + "|" + Convert.ToString(dsCol["PRN"])
                                        + "|" + Convert.ToString(dsCol["ITC"]) + "|" + Convert.ToString(dsCol["AMT"]) + "|"
                                        + Convert.ToString(dsCol["BID"]) + "|" + Convert.ToString(dsCol["PAID"]);
                        strHASHData = GenericMethods.CalcHMACSHA256Hash(strDataForHash, strFederalHMACKey);
                        // The comparison is ordinal and case-sensitive, so the gateway's hex case
                        // must match that of CalcHMACSHA256Hash.
                        bHASHVerified = strHASHData.Equals(strRespHashData);
                        // Success needs both a verified hash and PAID set to "Y" or "y".
                        if (bHASHVerified && (strPaymentStatus == "Y" || strPaymentStatus == "Y".ToLower()))
                        {
                            dsCol.Add("STATUS", "SUCCESS");
                        }
                        else
                        {
                            dsCol.Add("STATUS", "FAIL");
                            LogWriter.WriteLog("ResultFederal.aspx", "Page_Load", "Payment Status :" + strPaymentStatus + " || HMAC Verification :" + bHASHVerified, "PG");
                        }

                        // The HTML returned for the processed response becomes the content of the
                        // status div.
                        divIDBITransactionStatus.InnerHtml = CommonMethods.ProcessBankResponse("ResultFederal.aspx", "FED", dsCol,Convert.ToString(Request.UrlReferrer));
                    }
                    else
                    {
                        LogWriter.WriteLog("ResultFederal.aspx", "Page_Load", "Kindly check Federal keys in configuration", "PG");
                        // Passing false means the response is not ended at once, and execution
                        // runs on to the end of Page_Load.
                        Response.Redirect("Error.aspx", false);
                    }

                }
                else
                {
                    LogWriter.WriteLog("ResultFederal.aspx", "Page_Load", "Federal Encrypted response is null || strEncResponse :" + strEncResponse + " ", "PG");
                    Response.Redirect("Error.aspx", false);
                }
            }
            catch (Exception exp)
            {
                LogWriter.WriteLog("ResultFederal.aspx", "Page_Load", exp.Message, "PG");
                Response.Redirect("Error.aspx", false);
            }
        }


    }


}
