/*
 * Lists assets awaiting disposal approval in a grid, lets the user approve the checked rows in one
 * batch, and reverts single assets. Approval turns the first three cells of each checked row into
 * an XML record and sends the document, with an action text naming the session user, to the
 * approval save. Revert sends the asset code held in a hidden field. After either call succeeds,
 * the grid is reloaded from the server.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AssetMobileApplication.BAL.Common;
using AssetMobileApplication.BAL.Administration;
using System.Web.Configuration;
using System.Reflection;
using AssetMobileApplication.DAL;
using DataAccess.BAL;
using DataAccess.DAL;
using DBAccess;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace AssetMobileApplication.AssetManagement
{
    public partial class frmAssetDisposalAprovalList : System.Web.UI.Page
    {
        #region Intialization
        private string sSelect = "--Select--";
        /// <summary>
        /// Error-log entries from this page are filed under this string.
        /// </summary>
        private string sFormName = "frmAssetAssign";
        private bool bStatus;
        #endregion

        #region Page Events

        /// <summary>
        /// This event call when page loading
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// This Event Integrate Method To Disposed The Asset.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lnkDispose_Click(object sender, EventArgs e)
        {
            bStatus = false;
            string xmlstrg = "";
            string Action = "";
            string UserName = "";
            // Set to 1 for each checked row and written into its record; unchecked rows add
            // nothing to the XML.
            int iDispose = 0;
            int iCount = 0;
            try
            {
                // If the session has no user name, ToString throws before any XML is built, and
                // the catch logs it.
                UserName = Session["UserName"].ToString();
                Action = "Assets Dispose Approved by " + UserName;
                // The root NewDataSet with one Table element per row is the layout DataSet uses by
                // default when writing XML.
                xmlstrg = "<NewDataSet>";
                foreach (GridViewRow row in gvAssetDisposalList.Rows)
                {
                    // Finds the checkbox in the row template; a row without one is skipped.
                    CheckBox chkDispose = (CheckBox)row.FindControl("chkDispose");
                    if (chkDispose != null && chkDispose.Checked == true)
                    {
                        iCount = iCount + 1;
                        iDispose = 1;
                        // The values come from the rendered cell text, which is HTML-encoded, so
                        // an '&' arrives as "&amp;"; an empty cell holds "&nbsp;", which XML does
                        // not define, so it is dropped. Cells 0 to 2 must stay asset code, asset
                        // name and disposed by, in that order.
                        xmlstrg = xmlstrg + "<Table>" +
                            "<AssetCode>" + row.Cells[0].Text.Replace("&nbsp;", "").Trim() + "</AssetCode>" +
                            "<AssetName>" + row.Cells[1].Text.Replace("&nbsp;", "").Trim() + "</AssetName>" +
                            "<DisposedBy>" + row.Cells[2].Text.Replace("&nbsp;", "").Trim() + "</DisposedBy>" +
                            "<Dispose>" + iDispose.ToString() + "</Dispose>" +
                            "</Table>";
                    }
                }

                // The closing tag is added even when nothing is checked, but the document is only
                // sent when iCount is above zero.
                xmlstrg += "</NewDataSet>";
                if (iCount > 0)
                {
                    // For example, with two checked rows the XML holds two Table records, each
                    // with Dispose 1, and Action reads "Assets Dispose Approved by " followed by
                    // the user name.
                    bStatus = AssetMobileApplication.BAL.clsAssetManagement.fncSaveAssetDisposalApproval("Dispose", xmlstrg, Action, UserName);
                    if (bStatus)
                    {
                        JSAlert.Show("Assets Dispossed Successfully");
                        LoadInitialData();
                    }
                }
                else
                {
                    JSAlert.Show("Please Select The Asset To Dispose");
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// This Event Integrate Method To Revert .
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void gvbtnRevert_Click(object sender, EventArgs e)
        {
            bStatus = false;
            try
            {
                // An empty hidden value stops the call and shows a message; otherwise the value is
                // trimmed before use.
                if (hdAssetCode.Value != "")
                {
                    // Uses action "Revert" with the trimmed asset code; a true result shows a
                    // message and reloads the grid.
                    bStatus = AssetMobileApplication.BAL.clsAssetManagement.fncRevertAssetDisposal("Revert", hdAssetCode.Value.Trim());
                    if (bStatus)
                    {
                        JSAlert.Show("This Asset is Reverted Successfully.");
                        LoadInitialData();
                    }
                }
                else
                {
                    JSAlert.Show("Asset Code should not be Empty...");
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// This Method Load Initial Data
        /// </summary>
        private void LoadInitialData()
        {
            DataTable dt = new DataTable();
            try
            {
                // Binding an empty table first clears the grid, so it stays empty when the list
                // has no rows or the call throws.
                gvAssetDisposalList.DataSource = dt;
                gvAssetDisposalList.DataBind();
                dt = AssetMobileApplication.BAL.clsAssetManagement.fncLoadDataforAssetDisposalList("AssetDisposalList");
                if (dt.Rows.Count > 0)
                {
                    gvAssetDisposalList.DataSource = dt;
                    gvAssetDisposalList.DataBind();
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion
    }
}
