/*
 * Records returns against a delivery challan. A fetch by dispatch number shows the challan's rows,
 * makes the number box read-only and keeps the rows in ViewState "ReturnDCDetails". A save reads
 * those rows, optionally stores an uploaded xlsx or pdf under the configured DCEntryPath folder,
 * and writes the return through clsDeliveryChallan. After a successful save it fetches again and
 * empties the entry boxes, so the grid shows the updated rows.
 */
using AssetMobileApplication.BAL;
using DataAccess.BAL;
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.IO;

namespace AssetMobileApplication.DeliveryChallan
{
    public partial class frmDCReturn : System.Web.UI.Page
    {
        #region GlobalDeclaration
        string sFormName = "frmDCReturn";
        bool bStatus = false;
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                LoadInitialData();
            }
        }

        /// <summary>
        /// First request only: the dispatch number box is made editable and the grid shows an empty
        /// table.
        /// </summary>
        private void LoadInitialData()
        {

            DataTable dt = new DataTable();
            try
            {
                txtDCNo.Attributes.Remove("readonly");
                gvDCReturnDetails.DataSource = dt;
                gvDCReturnDetails.DataBind();
                ViewState["DCReturnDetails"] = dt;
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #region DCReturn
        /// <summary>
        /// Errors from the fetch are shown in an alert and logged, not passed on.
        /// </summary>
        protected void btnFetchDCReturnDetails_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            try
            {
                FetchDCReturnDetails();
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Empties the grid and the stored rows before querying, so a number that finds nothing
        /// leaves an empty grid. lnkSave_Click then takes its "no data" branch. On a hit, the box
        /// is rewritten with DispatchNo from the first row and locked.
        /// </summary>
        private void FetchDCReturnDetails()
        {
            DataTable dt = new DataTable();
            gvDCReturnDetails.DataSource = dt;
            gvDCReturnDetails.DataBind();
            ViewState["ReturnDCDetails"] = dt;

            dt = clsDeliveryChallan.fncGetDCDetailsforDCReturn("GetDCReturnDetails", txtDCNo.Text.Trim());
            if (dt != null && dt.Rows.Count > 0)
            {
                gvDCReturnDetails.DataSource = dt;
                gvDCReturnDetails.DataBind();
                ViewState["ReturnDCDetails"] = dt;
                txtDCNo.Text = dt.Rows[0]["DispatchNo"].ToString().Trim();
                txtDCNo.Attributes.Add("readonly", "readonly");
            }
        }
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            bStatus = false;
            DataTable dt = new DataTable();
            var sFilePath = string.Empty;
            try
            {
                // Reads the key that FetchDCReturnDetails fills. Before any fetch on this page
                // that key is unset, the cast gives null and the else branch runs.
                dt = (DataTable)ViewState["ReturnDCDetails"];

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Both names are taken from PostedFile even when no file was chosen.
                    // Path.GetFileName drops any directory part the browser sent with the name.
                    string AttachmentFileName = Path.GetFileName(FileUpload1.PostedFile.FileName);
                    string AttachmentFileExtn = Path.GetExtension(FileUpload1.PostedFile.FileName).TrimStart('.').ToLowerInvariant();
                    // The folder setting is joined to the file name by plain concatenation, so it
                    // needs a trailing separator for the file to land inside the folder.
                    string strPath = ConfigurationManager.AppSettings["DCEntryPath"];
                    // Only a chosen file is checked; "PDF" or "XLSX" is accepted as well.
                    if (FileUpload1.HasFile && AttachmentFileExtn != "xlsx" && AttachmentFileExtn != "pdf")
                    {
                        JSAlert.Show("Xlsx,pdf Only Accepted!");
                        return;
                    }
                    if (FileUpload1.HasFile)
                    {
                        // The asset code is put in front of the file name. For example, base
                        // "D:\DC\", code "A12" and file "inv.pdf" give "D:\DC\A12inv.pdf".
                        sFilePath = strPath + txtAssetCode.Text + AttachmentFileName;
                        // An asset code whose text moves the path into a different folder, such as
                        // one containing "..\", is refused before anything is written.
                        if (!fncIsInFolder(strPath, sFilePath))
                        {
                            JSAlert.Show("Invalid Asset Code!");
                            return;
                        }
                        FileUpload1.SaveAs(sFilePath);
                    }
                    // sFilePath stays empty when no file was posted, so the return is then stored
                    // without an attachment path.
                    bStatus = clsDeliveryChallan.fncSaveDCReturnDetails(txtReturnDispatchNo.Text.Trim(), txtAssetCode.Text.Trim(),
                        txtReturnQty.Text.Trim(), sFilePath);

                    // On false, no message is shown and every box keeps its value, so the user can
                    // retry.
                    if (bStatus == true)
                    {
                        txtReturnQty.Text = "";
                        JSAlert.Show("Asset Returned Successfully..!");
                        FetchDCReturnDetails();
                        fncClearTextBoxes();
                    }
                }
                else
                {
                    txtReturnQty.Text = "";
                    JSAlert.Show("There is no data for DC Return..!");
                    FetchDCReturnDetails();
                    fncClearTextBoxes();
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region GetDispatchNoDetails
        /// <summary>
        /// Same "text|value" pattern as the report page, using the mode
        /// "SearchDispatchNoforDCReturn". On failure it returns the entries gathered so far.
        /// </summary>
        [System.Web.Services.WebMethod]
        public static string[] fncSearchDispatchNoforDCReturn(string prefix)
        {
            DataTable dt = new DataTable();
            List<string> Search = new List<string>();
            try
            {
                dt = clsDeliveryChallan.fncSearchDispatchNoForDCReturn("SearchDispatchNoforDCReturn", prefix);

                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    Search.Add(string.Format("{0}", dt.Rows[i]["DispatchNo"].ToString().Trim()) + "|" + string.Format("{0}", dt.Rows[i]["DispatchNo"].ToString().Trim()));
                }

                return Search.ToArray();
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog("frmDCReturn", System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                return Search.ToArray();
            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
        #endregion
        /// <summary>
        /// Accepts the file only if its folder equals the base folder, ignoring case. Appending "_"
        /// makes GetDirectoryName return the base folder itself: "D:\DC\_" gives "D:\DC", matching
        /// "D:\DC\A12inv.pdf", while "D:\DC\..\x\a.pdf" resolves under "D:\x" and fails. Without a
        /// trailing separator, "D:\DC_" gives "D:\", so files next to that folder pass.
        /// </summary>
        private static bool fncIsInFolder(string sBasePath, string sFilePath)
        {
            string sBaseDir = Path.GetDirectoryName(Path.GetFullPath(sBasePath + "_"));
            string sFileDir = Path.GetDirectoryName(Path.GetFullPath(sFilePath));
            return string.Equals(sBaseDir, sFileDir, StringComparison.OrdinalIgnoreCase);
        }
        #region Clear
        /// <summary>
        /// Empties the entry boxes and makes them editable again. The callers clear txtReturnQty
        /// themselves, and txtDCNo stays read-only.
        /// </summary>
        private void fncClearTextBoxes()
        {
            txtReturnDispatchNo.Text = "";
            txtAssetName.Text = "";
            txtAssetCode.Text = "";
            txtActualQty.Text = "";
            txtBalanceQty.Text = "";
            fncRemoveReadonlyProperty();

        }
        private void fncRemoveReadonlyProperty()
        {
            
            txtAssetCode.Attributes.Remove("readonly");
            txtAssetName.Attributes.Remove("readonly");
            txtReturnDispatchNo.Attributes.Remove("readonly");
            txtActualQty.Attributes.Remove("readonly");
            txtBalanceQty.Attributes.Remove("readonly");
        }
        #endregion
    }
}
