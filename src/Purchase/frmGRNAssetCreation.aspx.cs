/*
 * Drives a two-tab page of goods received note headers. The pending tab lists headers from
 * clsReports and the completed tab lists finished ones; choosing a header swaps the list for its
 * detail grid. Handlers read the chosen GRN number, vendor and row id from hidden fields, call the
 * report or asset-detail layer and bind the result, then one of the fnc* helpers sets which divs,
 * panels and grids are shown. The pending detail table is kept in ViewState under "GRNDetails" so
 * the Create handler can check it has rows before completing the GRN. Completing or deleting
 * reloads the pending tab through fncCreatebtn.
 */
namespace AssetMobileApplication.Purchase
{
    using System;
    using System.Data;
    using System.Reflection;
    using System.Web;
    using System.Web.Services;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using BLL.Master;
    using DataAccess.BAL;
    using DBAccess;

    public class frmGRNAssetCreation : System.Web.UI.Page
    {
        /// <summary>
        /// Result of the last complete or delete call; each handler resets it to false before the
        /// call, so a thrown exception leaves it false.
        /// </summary>
        public bool bStatus;
        /// <summary>
        /// Form name passed to the error log with each caught exception; being static, it is shared
        /// by all requests.
        /// </summary>
        public static string sFormName = "frmBarcodePrint";
        public static string sPrintMode = "";


        protected UpdatePanel UpdatePanel1;
        protected HtmlGenericControl divTabheading;
        protected Panel pnlpending;
        protected Button tabPendingInvoice;
        protected Button tabCompletedInvoice;
        protected HtmlGenericControl divgvPendingInvoice;
        protected UpdatePanel UpdatePanel3;
        protected GridView gvPendingInvoice;
        protected HtmlGenericControl divgvCompletedInvoice;
        protected GridView gvCompletedInvoice;
        protected HtmlGenericControl divTabPanel_Barcode;
        protected Panel pnlComplete;
        protected Button tabPendingBarcode;
        protected HtmlGenericControl divgvPendingBarcode;
        protected UpdatePanel UpdatePanel2;
        protected GridView gvPendingBarcode;
        protected HtmlGenericControl divgvCompleteGrn;
        protected Panel Panel1;
        protected Button Button3;
        protected HtmlGenericControl divgvCompleteView;
        protected UpdatePanel UpdatePanel4;
        protected GridView gvCompleteGRNView;
        protected HtmlGenericControl divback;
        protected Button Button1;
        protected HtmlGenericControl divback1;
        protected Button Button4;
        protected HtmlGenericControl divCreate;
        protected Button Button2;
        protected HiddenField hdGRNno;
        protected HiddenField hdnVendor;
        protected HiddenField hdlblInvDetails;
        protected HiddenField hdnGRN;
        protected HiddenField hdid;
        protected Button btnDelete;


        /// <summary>
        /// On the first request only, the pending tab is loaded with null sender and event args,
        /// which that handler never reads. fncPageLoad runs afterwards, so its hiding of the
        /// barcode, back, create and completed sections overrides anything set while loading.
        /// Postbacks leave visibility to the event handlers and view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                tabPendingInvoice_Click(null, null);
                fncPageLoad();
            }
        }

        /// <summary>
        /// Switches to the detail layout first, then loads pending detail rows for the GRN number
        /// and vendor held in the hidden fields. Rows found are bound and stored in ViewState for
        /// ButtonCreate_Click; a null or empty result binds an empty table so the grid shows no
        /// rows. Errors are shown with JSAlert and logged.
        /// </summary>
        protected void btnSelectPendingInvoice_Click(object sender, EventArgs e)
        {

            fncSelectPendingInvoice();
            DataTable dt = new DataTable();

            try
            {
                string sGRN = hdGRNno.Value;
                string sVendor = hdnVendor.Value;
                dt = clsReports.fncGetDataforGRNDetail(sGRN,sVendor,"Pending");
                if (dt != null && dt.Rows.Count > 0)
                {
                    gvPendingBarcode.DataSource = dt;
                    gvPendingBarcode.DataBind();
                    this.ViewState["GRNDetails"] = dt;
                }
                else
                {
                    dt = new DataTable();
                    gvPendingBarcode.DataSource = dt;
                    gvPendingBarcode.DataBind();
                }

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void Btnback_Click(object sender, EventArgs e)
        {
            fncBackbtn();
        }




        /// <summary>
        /// Completes the selected GRN only when the pending detail table saved in ViewState has
        /// rows, using the GRN number from the hidden field; on success the page returns to a
        /// refreshed pending list. A false result shows nothing, while a null or empty table shows
        /// the "No GRN Details" message.
        /// </summary>
        protected void ButtonCreate_Click(object sender, EventArgs e)
        {
            bStatus = false;
            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                string sGRN = hdGRNno.Value;
                // The cast gives null when no detail table was stored in this page's view state,
                // which the next check treats as having no details.
                dt = (System.Data.DataTable)this.ViewState["GRNDetails"];

                if (dt != null && dt.Rows.Count > 0)
                {
                    bStatus = clsAssetDetails.fncCompleteGRNApi(sGRN);
                    if (bStatus)
                    {
                        JSAlert.Show("GRN Completed Successfully");
                        fncCreatebtn();
                    }

                }
                else
                {
                    JSAlert.Show("No GRN Details to Create");
                }

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Loads headers in "Complete" mode; rptData is reset to an empty table and is not replaced
        /// here. When rows come back, fncCompletedTab shows the completed grid and marks this tab
        /// active; otherwise a message is shown with JSAlert.
        /// </summary>
        protected void tabCompletedInvoice_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            this.ViewState["rptData"] = dt;

            dt = clsReports.fncLoadDataforGRNHeader("Complete");
            if (dt != null && dt.Rows.Count > 0)
            {
                gvCompletedInvoice.DataSource = dt;
                gvCompletedInvoice.DataBind();
                fncCompletedTab();
            }

            else
            {
                JSAlert.Show("There is no Asset in this location for GRN Report");
                gvPendingInvoice.DataSource = dt;
                gvPendingInvoice.DataBind();
            }


        }

        /// <summary>
        /// Shows the completed detail layout, then fetches detail rows for the hidden GRN number in
        /// "Completed" mode with an empty vendor. Found rows go to gvCompleteGRNView and are stored
        /// under the same ViewState key the pending detail view uses.
        /// </summary>
        protected void btnSelectcompleteInvoice_Click(object sender, EventArgs e)
        {

            fncCompletedSelect();
            DataTable dt = new DataTable();

            try
            {
                dt = clsReports.fncGetDataforGRNDetail(hdGRNno.Value,"","Completed");
                if (dt != null && dt.Rows.Count > 0)
                {
                    gvCompleteGRNView.DataSource = dt;
                    gvCompleteGRNView.DataBind();
                    this.ViewState["GRNDetails"] = dt;
                }
                else
                {
                    dt = new DataTable();
                    gvPendingBarcode.DataSource = dt;
                    gvPendingBarcode.DataBind();
                }

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void Btnback1_Click(object sender, EventArgs e)
        {
            fncBack1btn();
        }


        /// <summary>
        /// Marks the pending tab active before loading, then fetches headers in "Header" mode.
        /// rptData starts as an empty table and holds the loaded headers only when some came back;
        /// with none, a message is raised and the grid is bound to the empty or null result.
        /// </summary>
        protected void tabPendingInvoice_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            this.ViewState["rptData"] = dt;

            fncPendingtab();
            dt = clsReports.fncLoadDataforGRNHeader("Header");
            if (dt != null && dt.Rows.Count > 0)
            {
                gvPendingInvoice.DataSource = dt;
                gvPendingInvoice.DataBind();
                this.ViewState["rptData"] = dt;
            }
            else
            {
                JSAlert.Show("There is no Asset in this location for GRN Report");
                gvPendingInvoice.DataSource = dt;
                gvPendingInvoice.DataBind();
            }
            
        }

        /// <summary>
        /// Deletes by the row id in hdid with mode "DeleteApi" and an empty second argument. On
        /// success the pending list is reloaded before the confirmation message is queued;
        /// hiddelete_Click follows the same flow with mode "Delete1".
        /// </summary>
        protected void imgbtnDelete_Click1(object sender, ImageClickEventArgs e)
        {
            bStatus = false;

            try
            {
                bStatus = clsAssetDetails.fncDeleteDataforGRN("DeleteApi", "", hdid.Value);
                if (bStatus)
                {
                    fncCreatebtn();
                    JSAlert.Show("Deleted Successfully");
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }




        /// <summary>
        /// First-load layout: hides the barcode detail section with its Back and Create buttons,
        /// the completed Back button and the completed grid areas, leaving the pending list as the
        /// visible view.
        /// </summary>
        private void fncPageLoad()
        {
            divgvPendingBarcode.Visible = false;
            divTabPanel_Barcode.Visible = false;
            divback.Visible = false;
            divCreate.Visible = false;
            divback1.Visible = false;
            gvCompletedInvoice.Visible = false;

            divgvCompleteGrn.Visible = false;
            divgvCompletedInvoice.Visible = false;

        }





        /// <summary>
        /// Detail layout for a pending GRN: hides the pending list and its panel, shows the barcode
        /// detail grid with Back and Create, and keeps the completed-side sections hidden.
        /// </summary>
        private void fncSelectPendingInvoice()
        {
            divgvPendingBarcode.Visible = true;
            divTabPanel_Barcode.Visible = true;
            gvPendingInvoice.Visible = false;
            pnlpending.Visible = false;
            divgvPendingInvoice.Visible = false;
            gvCompletedInvoice.Visible = false;

            divgvCompleteGrn.Visible = false;
            divgvCompletedInvoice.Visible = false;
            divback.Visible = true;
            divCreate.Visible = true;
            divback1.Visible = false;

        }

        /// <summary>
        /// Reverses fncSelectPendingInvoice by hiding the detail grid, Back and Create and showing
        /// the pending list again, without reloading its data.
        /// </summary>
        private void fncBackbtn()
        {
            divgvPendingBarcode.Visible = false;
            divTabPanel_Barcode.Visible = false;
            gvPendingInvoice.Visible = true;
            pnlpending.Visible = true;
            divgvPendingInvoice.Visible = true;
            divback.Visible = false;
            divCreate.Visible = false;
            gvCompletedInvoice.Visible = false;
        }
        /// <summary>
        /// Same layout as fncBackbtn except that the completed grid is left as it is, followed by a
        /// reload of the pending headers so a completed or deleted GRN drops off the list.
        /// </summary>
        private void fncCreatebtn()
        {
            divgvPendingBarcode.Visible = false;
            divTabPanel_Barcode.Visible = false;
            gvPendingInvoice.Visible = true;
            pnlpending.Visible = true;
            divgvPendingInvoice.Visible = true;
            divback.Visible = false;
            divCreate.Visible = false;
            tabPendingInvoice_Click(null, null);

        }
        /// <summary>
        /// Several controls are set twice and the later assignment is the one rendered, so
        /// divgvCompleteView and divgvCompleteGrn end hidden while pnlpending ends visible. The CSS
        /// classes mark the completed tab as the active one.
        /// </summary>
        private void fncCompletedTab()
        {
            divgvPendingBarcode.Visible = false;
            divTabPanel_Barcode.Visible = false;
            gvPendingInvoice.Visible = false;
            pnlpending.Visible = false;
            divgvPendingInvoice.Visible = false;
            divback.Visible = false;
            divCreate.Visible = false;

            divgvCompleteGrn.Visible = false;
            divgvCompleteView.Visible = true;
            gvCompletedInvoice.Visible = true;
            gvCompleteGRNView.Visible = true;
            divgvCompletedInvoice.Visible = true;
            divTabheading.Visible = true;
            divback1.Visible = false;

            divgvCompleteView.Visible = false;
            divgvCompleteGrn.Visible = false;
            pnlpending.Visible = true;
            tabPendingInvoice.CssClass = "Initial";
            tabCompletedInvoice.CssClass = "Clicked";
        }
        /// <summary>
        /// Detail layout for a completed GRN: hides both lists and the pending-side controls, and
        /// shows the completed detail grid with its own Back button.
        /// </summary>
        private void fncCompletedSelect()
        {
            divgvPendingBarcode.Visible = false;
            divTabPanel_Barcode.Visible = false;
            gvPendingInvoice.Visible = false;
            pnlpending.Visible = false;
            divgvPendingInvoice.Visible = false;
            divback.Visible = false;
            divCreate.Visible = false;
            gvCompletedInvoice.Visible = false;
            divgvCompletedInvoice.Visible = false;

            divgvCompleteView.Visible = true;
            divgvCompleteGrn.Visible = true;
            divback1.Visible = true;
        }
        /// <summary>
        /// Returns from the completed detail view to the completed list; gvCompletedInvoice is
        /// hidden and then shown, so it ends visible, and both detail sections end hidden.
        /// </summary>
        private void fncBack1btn()
        {
            divgvPendingBarcode.Visible = false;
            divTabPanel_Barcode.Visible = false;
            gvPendingInvoice.Visible = false;
            divgvPendingInvoice.Visible = false;
            divback.Visible = false;
            divCreate.Visible = false;
            gvCompletedInvoice.Visible = false;
            divback1.Visible = false;
            gvCompletedInvoice.Visible = true;

            gvCompleteGRNView.Visible = true;
            divgvCompletedInvoice.Visible = true;
            pnlpending.Visible = true;
            divgvCompleteView.Visible = false;
            divgvCompleteGrn.Visible = false;
        }




        /// <summary>
        /// Same flow as imgbtnDelete_Click1, wired as a plain button event and passing mode
        /// "Delete1".
        /// </summary>
        protected void hiddelete_Click(object sender, EventArgs e)
        {

            bStatus = false;

            try
            {
                bStatus = clsAssetDetails.fncDeleteDataforGRN("Delete1", "", hdid.Value);
                if (bStatus)
                {
                    fncCreatebtn();
                    JSAlert.Show("Deleted Successfully");
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }



        /// <summary>
        /// Only shows the pending grid and swaps the tab CSS classes; the barcode and
        /// completed-detail sections keep whatever visibility they already had.
        /// </summary>
        private void fncPendingtab()
        {
            divback1.Visible = false;
            gvCompletedInvoice.Visible = false;


            gvPendingInvoice.Visible = true;

            divgvPendingInvoice.Visible = true;

            tabPendingInvoice.CssClass = "Clicked";
            tabCompletedInvoice.CssClass = "Initial";
        }

    }


}
