/*
 * Builds and completes a goods receipt (GRN). On the first GET, one business-layer call supplies
 * the next GRN number, the vendor and brand lists and any lines already on the GRN, and the
 * request and GRN line tables are kept in ViewState. The operator fetches a request by id, which
 * fills and locks the asset fields; adding the asset posts one line, then clears the inputs and
 * reloads everything. Completing checks the ViewState line snapshot before calling the business
 * layer. Each handler turns exceptions into an alert plus an error-log entry instead of letting
 * them escape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Services;
using DataAccess.BAL;
using DBAccess;

namespace AssetMobileApplication.Purchase
{
    public partial class frmGRN : System.Web.UI.Page
    {
        /// <summary>
        /// Form name passed to the error log with each caught exception.
        /// </summary>
        private string sFormName = "frmGRN";
        /// <summary>
        /// Shared result flag; each handler resets it to false before its business call, so an
        /// exception leaves it false and skips the success branch.
        /// </summary>
        private bool bStatus = false;
        /// <summary>
        /// Placeholder text inserted at index 0 of both dropdowns, always with the value "0".
        /// </summary>
        private string sSelect = "--Select--";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
            }
            // Runs on postbacks too, so the GRN number box stays read-only; its value only ever
            // comes from LoadInitialData.
            this.txtGRNNo.Attributes.Add("readonly", "readonly");
        }
        private void LoadInitialData()
        {
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();

            try
            {
                // Binding an empty table first clears both grids and both ViewState snapshots, so
                // if the load below fails or returns no lines, no stale rows survive.
                gvRequestDetails.DataSource = dt;
                gvRequestDetails.DataBind();
                gvGRNDetails.DataSource = dt;
                gvGRNDetails.DataBind();
                ViewState["RequestDetails"] = dt;

                ViewState["GRNDetails"] = dt;


                // Unlocks the two fields that a successful request fetch locks, so each reload
                // after add, delete or complete reopens them for the next request.
                txtRequestId.Attributes.Remove("readonly");
                txtAssetName.Attributes.Remove("readonly");

                // The result must carry four tables: 0 holds the next number, 1 vendors, 2 brands
                // and 3 the current GRN lines; row 0 of table 0 is read without a row-count check.
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforGRN("LoadGRN", "");

                if (ds != null && ds.Tables.Count > 0)
                {
                    txtGRNNo.Text = ds.Tables[0].Rows[0]["NextGRNNo"].ToString().Trim();


                    ddlVendor.DataSource = ds.Tables[1];
                    ddlVendor.DataValueField = "id";
                    ddlVendor.DataTextField = "Name";
                    ddlVendor.DataBind();
                    // Inserted after DataBind so the placeholder stays first; its "0" value is
                    // what the add handler sends when no vendor is chosen.
                    ddlVendor.Items.Insert(0, new ListItem(sSelect, "0"));


                    ddlAssetBrand.DataSource = ds.Tables[2];
                    ddlAssetBrand.DataValueField = "id";
                    ddlAssetBrand.DataTextField = "Name";
                    ddlAssetBrand.DataBind();
                    ddlAssetBrand.Items.Insert(0, new ListItem(sSelect, "0"));

                    dt = ds.Tables[3];
                    // GRNDetails in ViewState holds lines only when they exist (it is emptied
                    // above). lnkSaveGRN_Click relies on this snapshot to refuse completing an
                    // empty GRN.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        gvGRNDetails.DataSource = dt;
                        gvGRNDetails.DataBind();
                        ViewState["GRNDetails"] = dt;
                    }

                }
            }
            catch (Exception ex)
            {
                // The page keeps whatever was bound before the failure.
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        protected void btnFetchRequestDetails_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();

            try
            {
                // Clearing first means an id with no matching rows leaves an empty grid while the
                // typed id stays in the box.
                gvRequestDetails.DataSource = dt;
                gvRequestDetails.DataBind();
                ViewState["RequestDetails"] = dt;

                dt = BLL.Master.clsAssetDetails.fncGetRequestDetailsforGRN("GetRequestDetails", txtRequestId.Text.Trim());
                if (dt != null && dt.Rows.Count > 0)
                {
                    gvRequestDetails.DataSource = dt;
                    gvRequestDetails.DataBind();
                    ViewState["RequestDetails"] = dt;

                    // Only the first returned row fills the form, even when several come back.
                    this.txtRequestId.Text = dt.Rows[0]["RequestId"].ToString().Trim();
                    this.txtAssetName.Text = dt.Rows[0]["AssetName"].ToString().Trim();
                    // Selects the request's brand, when the list has it.
                    this.ddlAssetBrand.ClearSelection();
                    ListItem brand = this.ddlAssetBrand.Items.FindByText(dt.Rows[0]["AssetBrand"].ToString().Trim());
                    if (brand != null) brand.Selected = true;
                    this.txtQty.Text = dt.Rows[0]["RequestQty"].ToString().Trim();


                    // Locks the fetched request so it is not edited before being added;
                    // LoadInitialData unlocks it again.
                    this.txtRequestId.Attributes.Add("readonly", "readonly");
                    this.txtAssetName.Attributes.Add("readonly", "readonly");


                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Both Cancel and Clear redirect to this same page, giving a fresh GET that reruns
                // LoadInitialData; passing false skips the thread abort, so the rest of the page
                // lifecycle still runs.
                Response.Redirect("~/Purchase/frmGRN.aspx", false);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                Response.Redirect("~/Purchase/frmGRN.aspx", false);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodInfo.GetCurrentMethod().Name, ex);
            }

        }
        protected void lnkSaveGRN_Click(object sender, EventArgs e)
        {
            bStatus = false;
            DataTable dt = new DataTable();
            try
            {
                // Reads the snapshot taken at the last LoadInitialData rather than querying, so an
                // empty snapshot blocks completion.
                dt = (DataTable)ViewState["GRNDetails"];
                if (dt != null && dt.Rows.Count > 0)
                {
                    bStatus = BLL.Master.clsAssetDetails.fncCompleteGRN(txtGRNNo.Text.Trim());

                    if (bStatus == true)
                    {
                        JSAlert.Show("GRN Completed Successfully");
                        // Only a true result gets a message and a reload, which fetches a new GRN
                        // number and empties the line grid.
                        LoadInitialData();
                    }
                }
                else
                {
                    JSAlert.Show("Please Add GRN Details");
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        protected void lnkAddAssetDetails_Click(object sender, EventArgs e)
        {
            bStatus = false;
            try
            {
                // A missing session entry throws here and is reported through the catch below.
                string sUserName = Session["UserName"].ToString().Trim();

                // An empty price sends a rate of 0; non-numeric text makes Convert.ToDecimal
                // throw, parsed with the current culture.
                decimal Rate = 0;
                if (this.txtPrice.Text.Trim() != "")
                {
                    Rate = Convert.ToDecimal(this.txtPrice.Text);

                }
                // Quantity and purchase date go as raw text; the nine trailing empty strings fill
                // the remaining parameters.
                bStatus = BLL.Master.clsAssetDetails.fncAddAssetDetailsToGRN(txtGRNNo.Text.Trim(), txtRequestId.Text.Trim(), txtAssetName.Text.Trim(), ddlAssetBrand.SelectedValue.Trim(), ddlVendor.SelectedValue.Trim(), txtQty.Text.Trim(), Rate, txtPurchaseDate.Text.Trim(), sUserName, "", "", "", "", "", "", "", "", "");

                if (bStatus == true)
                {
                    // Inputs are cleared before the reload, and the reload rebinds both grids and
                    // unlocks the request fields.
                    fncClearData();
                    LoadInitialData();
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Static page method for client-side lookups; with no page instance it can use only static
        /// members.
        /// </summary>
        [WebMethod]
        public static string[] GetRequesIdForGRN(string prefix)
        {
            DataTable dt = new DataTable();
            List<string> requestIds = new List<string>();
            try
            {
                dt = BLL.Master.clsAssetDetails.fncSearchRequestIdForGRN("SearchRequestId", prefix);

                // Each entry is "id|id", so a caller splitting on '|' gets the same text and
                // value.
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    requestIds.Add(string.Format("{0}", dt.Rows[i]["RequestId"].ToString().Trim()) + "|" + string.Format("{0}", dt.Rows[i]["RequestId"].ToString().Trim()));
                }
            }

            catch (Exception ex)
            {
                // On failure the ids collected so far are still returned, possibly none.
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog("GetRequesIdForGRN", MethodInfo.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
            return requestIds.ToArray();
        }

        protected void btnDelete_Click(object sender, EventArgs e)
        {
            bStatus = false;
            try
            {
                // Uses the GRN line id and request id as posted in the two hidden fields.
                bStatus = BLL.Master.clsAssetDetails.fncDeleteDataforGRN("Delete", hdGRNid.Value, hdReqid.Value);
                if (bStatus == true)
                {
                    // Reloads before the alert so the grids show the line gone.
                    LoadInitialData();
                    JSAlert.Show("Deleted Successfully");
                }

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Clears the five typed inputs only; the GRN number and both dropdown selections are left
        /// as they are.
        /// </summary>
        private void fncClearData()
        {
            txtRequestId.Text = "";
            txtAssetName.Text = "";
            txtQty.Text = "";
            txtPrice.Text = "";
            txtPurchaseDate.Text = "";
        }
    }
}
