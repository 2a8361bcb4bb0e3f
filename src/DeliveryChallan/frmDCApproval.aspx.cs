/*
 * Backs the delivery challan approval page. Two page methods serve the browser: one returns
 * dispatch numbers matching a typed prefix for autocomplete, and the other returns a dispatch's
 * details as JSON. The Approve and Reject buttons send the trimmed dispatch number in
 * txtDispatchNo to fncSaveDCApproval with status "Y" or "C". Only a true result clears the
 * displayed fields. Errors are written to clsErrorLog and shown through JSAlert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DataAccess.BAL;
using ClosedXML.Excel;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Web.UI.HtmlControls;
using System.Reflection;
using Newtonsoft.Json;
using System.Web.Services;

namespace AssetMobileApplication.DeliveryChallan
{
    public partial class frmDCApproval : System.Web.UI.Page
    {
        /// <summary>
        /// Holds the last save result; each button handler resets it to false first, so a call that
        /// throws leaves it false.
        /// </summary>
        private bool bStatus;
        private string sSelect = "--Select--";
        /// <summary>
        /// Log source name for the instance handlers; the static page methods cannot read instance
        /// fields and pass their own names instead.
        /// </summary>
        private string sFormName = "frmDCApproval";
        
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each matching row becomes "DispatchNo|DispatchNo", with the same trimmed value on both
        /// sides of the pipe, e.g. "DC001|DC001"; no match or a failed search yields an empty array
        /// because the list starts empty.
        /// </summary>
        [WebMethod]
        public static string[] SearchDispatchNoForDCApproval(string prefix)
        {


            DataTable dt = new DataTable();
            List<string> dispatchNos = new List<string>();
            try
            {
                dt = AssetMobileApplication.BAL.clsDeliveryChallan.fncSearchDispatchNoForDCApproval("SearchDispatchNo", prefix);
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    dispatchNos.Add(string.Format("{0}", dt.Rows[i]["DispatchNo"].ToString().Trim()) + "|" + string.Format("{0}", dt.Rows[i]["DispatchNo"].ToString().Trim()));

                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog("SearchDispatchNoForDCApproval", System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                // dt is replaced by the search result and disposed in finally whether or not the
                // search threw.
                if (dt != null)
                    dt.Dispose();
            }
            return dispatchNos.ToArray();

        }

        /// <summary>
        /// Returns the BAL result serialized as indented JSON; if the call or the serialization
        /// throws, string.Empty is returned, so the caller must handle an empty response.
        /// </summary>
        [WebMethod]
        public static string fncGetDetailsForDCApproval(string DispatchNo)
        {
           
            DataSet dsResult = new DataSet();
            string sResult = string.Empty;
            try
            {



                sResult = JsonConvert.SerializeObject(AssetMobileApplication.BAL.clsDeliveryChallan.fncGetDetailsForDCApproval("GetDispatchDetails",
                                                                                              DispatchNo
                                                                               ), Formatting.Indented);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog("fncGetDetailsForDCApproval", System.Reflection.MethodBase.GetCurrentMethod().Name, ex);

            }
            return sResult;
        }

     

      

        /// <summary>
        /// A false result from fncSaveDCApproval shows no message and leaves the form as it was;
        /// only true clears the fields.
        /// </summary>
        protected void lnkDCApprove_Click(object sender, EventArgs e)
        {
            bStatus = false;

            try
            {
                bStatus = AssetMobileApplication.BAL.clsDeliveryChallan.fncSaveDCApproval("DCApproval", txtDispatchNo.Text.Trim(), "Y");
                if (bStatus == true)
                {
                    JSAlert.Show("DC Approved Successfully..!");
                    fncClearAllTextBox();
                    Page_Load(null, null);
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Same call as approval but with status "C"; success and failure are handled the same way.
        /// </summary>
        protected void lnkDCReject_Click(object sender, EventArgs e)
        {
            bStatus = false;

            try
            {
                bStatus = AssetMobileApplication.BAL.clsDeliveryChallan.fncSaveDCApproval("DCApproval", txtDispatchNo.Text.Trim(), "C");
                if (bStatus == true)
                {
                    JSAlert.Show("DC Rejected..!");
                    fncClearAllTextBox();
                    Page_Load(null, null);
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        private void fncClearAllTextBox()
        {
            string sClear = "";


            // txtDispatchNo is emptied too, so another Approve or Reject click without a new
            // selection sends an empty dispatch number.
            txtDispatchNo.Text = sClear;
            txtDispatchDate.Text = sClear;
            txtDispatchBy.Text = sClear;
            txtDCType.Text = sClear;
            txtBillTo.Text = sClear;
            txtDeliveryAt.Text = sClear;

        }

    }


}
