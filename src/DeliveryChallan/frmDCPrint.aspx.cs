/*
 * Backs the delivery challan print page. Page methods serve dispatch-number autocomplete and a
 * dispatch's details as JSON. The Print button first records the print through fncSaveDCPrint and
 * then exports the Crystal report rptDispatchPrint, filtered to that dispatch number, as a PDF
 * under DCPrintFilePath. The report tables get database logon details built from the dbConnString
 * connection string. Only a successful save followed by a successful export clears the form and
 * shows success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using DataAccess.BAL;
using System.Configuration;
using ClosedXML.Excel;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Web.UI.HtmlControls;
using System.Reflection;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using System.Web.Services;
using DataAccess.DAL;

namespace AssetMobileApplication.DeliveryChallan
{
    public partial class frmDCPrint : System.Web.UI.Page
    {

        private bool bStatus;
        private string sSelect = "--Select--";
       
        private string sFormName = "frmDCPrint";

       
       
        CrystalDecisions.CrystalReports.Engine.ReportDocument objMyReport = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
       
        /// <summary>
        /// These four fields are filled by PrintReport from fixed positions in dbConn.
        /// </summary>
        public string ODBC = string.Empty;
        public string db = string.Empty;
        public string un = string.Empty;
        public string ps = string.Empty;
        /// <summary>
        /// Read once, when the type is first used; a missing "dbConnString" entry throws during
        /// type initialization.
        /// </summary>
        public static string dbConn = ConfigurationManager.ConnectionStrings["dbConnString"].ConnectionString;
        protected void Page_Load(object sender, EventArgs e)
        {
           
        }
    

      
      

        /// <summary>
        /// The save runs before the export, and &amp;&amp; skips PrintReport when the save returns
        /// false; if the save succeeds but the export fails, the form stays filled and no success
        /// alert is shown.
        /// </summary>
        protected void lnkDCPrint_Click(object sender, EventArgs e)
        {
            bStatus = false;

            try
            {
                bStatus = AssetMobileApplication.BAL.clsDeliveryChallan.fncSaveDCPrint("DCPrint", txtDispatchNo.Text.Trim());
                if (bStatus == true && PrintReport())
                {
                    fncClearAllTextBox();
                    JSAlert.Show("DC Printed Successfully..!");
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
        /// Each matching row becomes "DispatchNo|DispatchNo", e.g. "DC001|DC001"; no match or an
        /// error gives an empty array.
        /// </summary>
        [WebMethod]
        public static string[] SearchDispatchNoForDCPrint(string prefix)
        {


            DataTable dt = new DataTable();
            List<string> dispatchNos = new List<string>();
            try
            {
                dt = AssetMobileApplication.BAL.clsDeliveryChallan.fncSearchDispatchNoForDCPrint("SearchDispatchNoforDCPrint", prefix);
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    dispatchNos.Add(string.Format("{0}", dt.Rows[i]["DispatchNo"].ToString().Trim()) + "|" + string.Format("{0}", dt.Rows[i]["DispatchNo"].ToString().Trim()));

                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog("SearchDispatchNoForDCPrint", System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (dt != null)
                    dt.Dispose();
            }
            return dispatchNos.ToArray();

        }

        /// <summary>
        /// Returns indented JSON of the BAL result, or string.Empty if anything throws.
        /// </summary>
        [WebMethod]
        public static string fncGetDetailsForDCPrint(string DispatchNo)
        {
            DataSet dsResult = new DataSet();
            string sResult = string.Empty;
            try
            {



                sResult = JsonConvert.SerializeObject(AssetMobileApplication.BAL.clsDeliveryChallan.fncGetDetailsForDCPrint("GetDispatchDetailsforDCPrint",
                                                                                              DispatchNo
                                                                               ), Formatting.Indented);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog("fncGetDetailsForDCPrint", System.Reflection.MethodBase.GetCurrentMethod().Name, ex);

            }
            return sResult;
        }




        /// <summary>
        /// Empties every display field, txtDispatchNo included.
        /// </summary>
        private void fncClearAllTextBox()
        {
            string sClear = "";


            txtDispatchNo.Text = sClear;
            txtDispatchDate.Text = sClear;
            txtDispatchBy.Text = sClear;
            txtDCType.Text = sClear;
            txtBillTo.Text = sClear;
            txtDeliveryAt.Text = sClear;

        }

        /// <summary>
        /// Returns true only when the report loads, gets its filter and logon details, and exports
        /// without throwing; any exception is shown, logged and turned into false.
        /// </summary>
        private bool PrintReport()
        {
            string[] confi = null;
            string[] setValue = null;



            string sReportPath = string.Empty;
            string sDispatchNo = string.Empty;

            string sFilePath = "";

            sDispatchNo = txtDispatchNo.Text.Trim();
            ReportDocument report = new ReportDocument();

            try
            {

                // Parses by position, e.g. "Data Source=S;Initial Catalog=D;User ID=U;Password=P"
                // gives db "D", un "U" and ps "P"; fewer than four segments, or a segment without
                // '=', throws and the method returns false.
                confi = dbConn.Split(';');
                setValue = confi[1].Split('=');
                ODBC = setValue[1];
                db = setValue[1];
                setValue = confi[2].Split('=');
                un = setValue[1];
                setValue = confi[3].Split('=');
                ps = setValue[1];
                sFilePath = ConfigurationManager.AppSettings["DCPrintFilePath"];


                sReportPath = "~/Reports/rptDispatchPrint.rpt";

                // The report path is virtual and is mapped to a physical file before loading.
                report.Load(Server.MapPath(sReportPath));
                report.Refresh();

                if (sReportPath.Trim() != "")
                {
                    // Single quotes are doubled for the formula literal, e.g. "AB'1" gives
                    // {tblDispatchHeader.Dispatchno} ='AB''1'.
                    report.RecordSelectionFormula =
                              "{tblDispatchHeader.Dispatchno} ='"+sDispatchNo.Replace("'", "''")+"'";
                }

                // Logon details are applied after the filter and before the export; this method's
                // return value is not checked.
                subReportConInfo(report);

                DiskFileDestinationOptions diskfileoption = new DiskFileDestinationOptions();
              
               
                PdfRtfWordFormatOptions pdfrtfwordformatoption = new PdfRtfWordFormatOptions();

           
                // The path is joined by plain concatenation, e.g. "D:\DC\" and "DC001" give
                // "D:\DC\DC001.pdf", so DCPrintFilePath needs a trailing separator.
                diskfileoption.DiskFileName = sFilePath + sDispatchNo +".pdf";
               
                ExportOptions export = report.ExportOptions;

                export.ExportDestinationType = ExportDestinationType.DiskFile;
                export.ExportFormatType = ExportFormatType.PortableDocFormat;
                export.DestinationOptions = diskfileoption;
                export.FormatOptions = pdfrtfwordformatoption;

                report.Export();
                return true;
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                // Runs on success as well, after return true has been evaluated, so the report is
                // always closed and disposed.
                report.Close();
                report.Dispose();
            }
            return false;
        }

        /// <summary>
        /// Copies the server, database, user and password from dbConn into each table of the
        /// report's Database, so the report connects with the application's credentials.
        /// </summary>
        public static bool subReportConInfo(ReportDocument rptDoc)
        {
            bool result = true;
            try
            {
                ReportDocument subRepDoc = new ReportDocument();
                TableLogOnInfos infos = new TableLogOnInfos();
                TableLogOnInfo info = new TableLogOnInfo();

                ConnectionInfo connInfo = new ConnectionInfo();
                string ConnString = dbConn;

                // convert it to SqlConnectionStringBuiler object
                SqlConnectionStringBuilder ConnBld = new SqlConnectionStringBuilder(ConnString);

                // initialize sqlConnection object with out required connection string
                SqlConnection objConn = new SqlConnection(ConnString);
                // The SqlConnection is used only to read DataSource and Database; it is never
                // opened.
                connInfo.ServerName = objConn.DataSource;
                connInfo.DatabaseName = objConn.Database;
                connInfo.UserID = ConnBld.UserID;
                connInfo.Password = ConnBld.Password;


                // Every table gets the same ConnectionInfo through ApplyLogOnInfo.
                foreach (CrystalDecisions.CrystalReports.Engine.Table table in rptDoc.Database.Tables)
                {
                    info = table.LogOnInfo;
                    info.ConnectionInfo = connInfo;
                    table.ApplyLogOnInfo(info);

                }

            }
            catch
            {
                // Any exception gives false, and PrintReport goes on to export either way.
                result = false;
            }
            return result;
        }


       
    }


}
