/*
 * Shows the service history of one asset and imports more of it from an uploaded Excel workbook.
 * The asset code and name arrive in the query string on the first request, and LoadGridData
 * fetches and binds the stored history for that code. On import, the upload is saved to a
 * configured folder and opened through OLE DB. Each row of a sheet named SERVICEHISTORY is then
 * passed to the business layer together with the asset code, name, remarks and session user name,
 * and the grid is reloaded.
 */
using DataAccess.BAL;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using SpreadsheetDocument = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument;

namespace AssetMobileApplication.Asset
{
    public partial class frmServiceHistory : System.Web.UI.Page
    {
        private string errorDisplay = string.Empty;
        /// <summary>
        /// Fills the asset fields only on the first request; on postbacks the text boxes keep their
        /// values from view state, so later imports and reloads still use the same asset code.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                txtAssetCode.Text = Request.QueryString["Assetcode"];
                txtAssetName.Text = Request.QueryString["AssetName"];
                LoadGridData();
            }

        }
        /// <summary>
        /// Binds whatever the business layer returns for the code in txtAssetCode, so an empty
        /// table clears the grid; on an exception the grid keeps its previous rows and the error is
        /// only logged.
        /// </summary>
        public void LoadGridData()
        {
            DataTable dtAsset = new DataTable();
            try
            { 
                dtAsset = BLL.Master.clsAssetDetails.fncGetImportServicehistory(txtAssetCode.Text);
                if ((dtAsset.Rows.Count > 0))
                {
                    gridServicehistory.DataSource = dtAsset;
                    gridServicehistory.DataBind();
                }
                else
                {
                    gridServicehistory.DataSource = dtAsset;
                    gridServicehistory.DataBind();
                }
            }
            catch (System.Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(this.GetType().ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Accepts only .xls or .xlsx, ignoring case, and saves the upload under the FilePath app
        /// setting using just the file name without any client path. That setting is joined by
        /// plain concatenation, so it must end with a separator. The file is then handed to
        /// Import_To_Grid with "Yes" as the status value.
        /// </summary>
        protected void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                if (FileUploadexcel.HasFile)
                {
                    String filename = Path.GetFileName(FileUploadexcel.PostedFile.FileName);
                    Session["TextBoxVal"] = FileUploadexcel.PostedFile.FileName;
                    string Extension = Path.GetExtension(FileUploadexcel.PostedFile.FileName);
                    if (!string.Equals(Extension, ".xls", StringComparison.OrdinalIgnoreCase) &&
                        !string.Equals(Extension, ".xlsx", StringComparison.OrdinalIgnoreCase))
                    {
                        JSAlert.Show("Please Select an Excel Sheet");
                        return;
                    }
                    string FilePath = ConfigurationManager.AppSettings["FilePath"] + filename;
                    FileUploadexcel.SaveAs(FilePath);
                    Import_To_Grid(FilePath, Extension, "Yes", filename);
                }
                else
                {
                    JSAlert.Show("Please Select an Excel Sheet");
                    return;
                }
            }
            catch (System.Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(this.GetType().ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }

        }
        protected void fncLoadError(string errorDisplay)
        {
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncMessageBox('" + errorDisplay + "');", true);
        }
        /// <summary>
        /// The configured connection string takes the file path as its first placeholder and status
        /// as its second. Any exception closes an opened connection, is logged and is rethrown, so
        /// btnImport_Click catches and logs it a second time.
        /// </summary>
        private void Import_To_Grid(string FilePath, string Extension, string status, string FileName)
        {
            int countOK = 0;
            OleDbConnection Econ = null;

            string User = "";
            try
            {
                // With no user name in session this throws, and the catch logs and rethrows it.
                User = Session["UserName"].ToString().Trim();
                string SourceCon = "";
                string Remarks = txtremarks.Text.Trim();
                // Only the two extensions btnImport_Click lets through are mapped; any other
                // leaves SourceCon as an empty string.
                switch (Extension.ToLower())
                {
                    case ".xls": //Excel 97-03
                        SourceCon = ConfigurationManager.ConnectionStrings["Excel03ConString"].ConnectionString;
                        break;
                    case ".xlsx": //Excel 07
                        SourceCon = ConfigurationManager.ConnectionStrings["Excel07ConString"].ConnectionString;
                        break;
                }
                SourceCon = string.Format(SourceCon, FilePath, status);
                Econ = new OleDbConnection(SourceCon);
                OleDbCommand Ecom = new OleDbCommand();
                OleDbDataAdapter oda = new OleDbDataAdapter();
                Ecom.Connection = Econ;
                Econ.Open();

                System.Data.DataTable dt;
                // Gives one row per table the provider exposes for the workbook, with its name in
                // TABLE_NAME, so each sheet can be checked by name.
                System.Data.DataTable ExcelSheets = Econ.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null); // TO GET TheRE ARE VARIOUSE SHEET OR NOT
                DataSet dssheet = new DataSet();

                for (int sheet = 0; sheet < ExcelSheets.Rows.Count; sheet++)
                {
                    dt = new System.Data.DataTable();
                    String sh = ExcelSheets.Rows[sheet]["TABLE_NAME"].ToString();
                    // The raw TABLE_NAME, with any quotes and trailing $, goes into the query; the
                    // stripped copy is used only for the name check.
                    Ecom.CommandText = "SELECT * From [" + sh + "]";
                    sh = sh.Replace("'", "");
                    sh = sh.Replace("$", "");
                    oda.SelectCommand = Ecom;
                    oda.Fill(dt);
                    OleDbDataAdapter adap = new OleDbDataAdapter(Ecom.CommandText, Econ);
                    // Example: a name reported as 'ServiceHistory$' becomes SERVICEHISTORY and
                    // matches; spaces inside the name are kept, so Service History does not.
                    string tableName = sh.Trim().ToUpper();
                    if (tableName == "SERVICEHISTORY")
                    {
                        DataTable dtServicehistory = new DataTable("SERVICEHISTORY");
                        // The matched sheet is read again into a table named SERVICEHISTORY, which
                        // the save loop looks up by that name.
                        adap.Fill(dtServicehistory);
                        dssheet.Tables.Add(dtServicehistory);
                        countOK = countOK + 1;
                    }

                }
                Econ.Close();
                if (countOK > 0)
                {
                    bool save = false;
                    // Cells are read by header text, so the sheet's first row must carry these
                    // exact names; a missing one throws ArgumentException into the catch below.
                    // All values, dates included, are passed on as trimmed text.
                    for (int intUpload = 0; intUpload < dssheet.Tables["SERVICEHISTORY"].Rows.Count; intUpload++)
                    {
                        string strMachineName = dssheet.Tables["SERVICEHISTORY"].Rows[intUpload]["Machine Name"].ToString().Trim();
                        string strMachineNo = dssheet.Tables["SERVICEHISTORY"].Rows[intUpload]["Machine No"].ToString().Trim();
                        string strCategory = dssheet.Tables["SERVICEHISTORY"].Rows[intUpload]["CATEGORY"].ToString().Trim();
                        string strBreakDownDate = dssheet.Tables["SERVICEHISTORY"].Rows[intUpload]["DATE OF BREAKDOWN"].ToString().Trim();
                        string strBreakdownDetails = dssheet.Tables["SERVICEHISTORY"].Rows[intUpload]["DETAILS OF BREAKDOWN"].ToString().Trim();
                        string strCorrectiveAction = dssheet.Tables["SERVICEHISTORY"].Rows[intUpload]["Corrective Action"].ToString().Trim();
                        string strDateCompletion = dssheet.Tables["SERVICEHISTORY"].Rows[intUpload]["DATE ON COMPLETION"].ToString().Trim();
                        string strReplacement = dssheet.Tables["SERVICEHISTORY"].Rows[intUpload]["PRTS REPLACED IF ANY"].ToString().Trim();
                        string strDownTime = dssheet.Tables["SERVICEHISTORY"].Rows[intUpload]["STOPAGE HRS"].ToString().Trim();
                        string strSignature = dssheet.Tables["SERVICEHISTORY"].Rows[intUpload]["SIGNATURE"].ToString().Trim();


                        save = BLL.Master.clsAssetDetails.fncSaveImportServicehistory(txtAssetCode.Text, txtAssetName.Text,
                        strMachineName,
                        strMachineNo,
                        strCategory,
                        strBreakDownDate,
                        strBreakdownDetails,
                        strCorrectiveAction,
                        strDateCompletion,
                        strReplacement,
                        strDownTime,
                        strSignature,
                        Remarks, User
                       );

                    }
                    // save holds only the last row's result. An empty sheet or a false last result
                    // shows no message, keeps the remarks and leaves the grid as it was.
                    if (save)
                    {
                        txtremarks.Text = "";
                        JSAlert.Show("Excel Sheet Uploaded Successfully !");
                        LoadGridData();
                        return;
                    }

                }
                else
                {
                    JSAlert.Show("Excel sheet not matched");
                    txtremarks.Text = "";
                }
            }
            catch (Exception ex)
            {
                if (Econ != null)
                {
                    Econ.Close();
                }
                DBAccess.clsErrorLog.ErrIns.WriteLog(this.GetType().ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }


        }
    }
}
