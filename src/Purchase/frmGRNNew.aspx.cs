/*
 * Builds one goods received note line by line. The first load asks clsAssetDetails for the next
 * GRN number, the lookup lists for every dropdown and any detail lines already saved for the GRN.
 * A request id can be fetched to prefill asset name, brand and quantity, then each Add sends the
 * form to clsAssetDetails and reloads everything. The saved detail table is kept in ViewState so
 * Save completes the GRN only once it has at least one line. A static page method returns request
 * id matches for a prefix.
 */
namespace AssetMobileApplication.Purchase
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Reflection;
    using System.Web.Services;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using BLL.Master;
    using DataAccess.BAL;
    using DBAccess;

    public class frmGRNNew : System.Web.UI.Page
    {
        private string sFormName = "frmGRN";
        /// <summary>
        /// Text of the placeholder item inserted at index 0 of each dropdown with value "0", so an
        /// unchosen list submits "0".
        /// </summary>
        private string sSelect = "--Select--";
        private bool bStatus = false;

        protected Label Label2;
        protected TextBox txtGRNNo;
        protected Label Label1;
        protected TextBox txtRequestId;
        protected Button btnFetchRequestDetails;
        protected LinkButton lnkClear;
        protected Label lblRequestDetails;
        protected GridView gvRequestDetails;
        protected Label Label4;
        protected TextBox txtAssetName;
        protected Label Label5;
        protected DropDownList ddlAssetBrand;
        protected Label Label3;
        protected DropDownList ddlVendor;
        protected Label Label8;
        protected TextBox txtQty;
        protected Label Label6;
        protected TextBox txtPrice;
        protected Label Label9;
        protected TextBox txtPurchaseDate;
        protected Label Label7;
        protected DropDownList ddlDepartment;
        protected Label Label10;
        protected DropDownList ddlCategory;
        protected Label Label11;
        protected DropDownList ddlLocation;
        protected Label Label12;
        protected DropDownList ddlSubCategory;
        protected Label Label13;
        protected DropDownList ddlClass;
        protected Label Label14;
        protected DropDownList ddlStatus;
        protected Label Label15;
        protected DropDownList ddlBlock;
        protected Label Label16;
        protected DropDownList ddlFloor;
        protected Label Label17;
        protected DropDownList ddlRoom;
        protected LinkButton lnkAddAssetDetails;
        protected LinkButton lnkCancelAssetDetails;
        protected Label lblGRNDetails;
        protected UpdatePanel updtPnltopbrand;
        protected GridView gvGRNDetails;
        protected LinkButton lnkSaveGRN;
        protected LinkButton lnkCancel;
        protected HiddenField hdGRNid;
        protected HiddenField hdReqid;
        protected Button btnDelete;



        /// <summary>
        /// The GRN number box is made read-only on every request, postbacks included. Lookup data
        /// is loaded only on the first request and afterwards comes back through view state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadInitialData();
            }
            txtGRNNo.Attributes.Add("readonly", "readonly");
        }


        /// <summary>
        /// Resets both grids and their ViewState copies to an empty table and unlocks the request
        /// id and asset name boxes, then reads one dataset in "LoadGRN" mode. Tables are read by
        /// position: 0 for the next GRN number in its first row; 1, 2, 4 to 8, 12 and 14 to 16 for
        /// the dropdowns; and 3 for existing detail lines. The dataset must therefore carry at
        /// least seventeen tables in that order. A failure part way through is caught and logged,
        /// and the lists already bound stay in place.
        /// </summary>
        private void LoadInitialData()
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            DataTable dt = new DataTable();
            try
            {

                gvRequestDetails.DataSource = dt;
                gvRequestDetails.DataBind();
                gvGRNDetails.DataSource = dt;
                gvGRNDetails.DataBind();

                this.ViewState["RequestDetails"] = dt;
                this.ViewState["GRNDetails"] = dt;
                txtRequestId.Attributes.Remove("readonly");

                txtAssetName.Attributes.Remove("readonly");
                ds = clsAssetDetails.fncLoadInitialDataforGRN("LoadGRN","");

                if (ds != null && ds.Tables.Count > 0)
                {

                    txtGRNNo.Text = ds.Tables[0].Rows[0]["NextGRNNo"].ToString().Trim();
                    ddlVendor.DataSource = ds.Tables[1];
                    ddlVendor.DataValueField = "id";
                    ddlVendor.DataTextField = "Name";
                    ddlVendor.DataBind();
                    // The placeholder goes in after DataBind because binding replaces the item
                    // list.
                    ddlVendor.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlAssetBrand.DataSource = ds.Tables[2];
                    ddlAssetBrand.DataValueField = "id";
                    ddlAssetBrand.DataTextField = "Name";
                    ddlAssetBrand.DataBind();
                    ddlAssetBrand.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlDepartment.DataSource = ds.Tables[4];
                    ddlDepartment.DataValueField = "Id";
                    ddlDepartment.DataTextField = "Name";
                    ddlDepartment.DataBind();
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlCategory.DataSource = ds.Tables[5];
                    ddlCategory.DataValueField = "Id";
                    ddlCategory.DataTextField = "Name";
                    ddlCategory.DataBind();
                    ddlCategory.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlLocation.DataSource = ds.Tables[6];
                    ddlLocation.DataValueField = "Id";
                    ddlLocation.DataTextField = "Name";
                    ddlLocation.DataBind();
                    ddlLocation.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlBlock.DataSource = ds.Tables[14];
                    ddlBlock.DataValueField = "Id";
                    ddlBlock.DataTextField = "Name";
                    ddlBlock.DataBind();
                    ddlBlock.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlFloor.DataSource = ds.Tables[15];
                    ddlFloor.DataValueField = "Id";
                    ddlFloor.DataTextField = "Name";
                    ddlFloor.DataBind();
                    ddlFloor.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlRoom.DataSource = ds.Tables[16];
                    ddlRoom.DataValueField = "Id";
                    ddlRoom.DataTextField = "Name";
                    ddlRoom.DataBind();
                    ddlRoom.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlSubCategory.DataSource = ds.Tables[7];
                    ddlSubCategory.DataValueField = "Id";
                    ddlSubCategory.DataTextField = "Name";
                    ddlSubCategory.DataBind();
                    ddlSubCategory.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlClass.DataSource = ds.Tables[8];
                    ddlClass.DataValueField = "Id";
                    ddlClass.DataTextField = "Name";
                    ddlClass.DataBind();
                    ddlClass.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlStatus.DataSource = ds.Tables[12];
                    ddlStatus.DataValueField = "Id";
                    // Status items display the StatusName column, where the other lists use Name.
                    ddlStatus.DataTextField = "StatusName";
                    ddlStatus.DataBind();
                    ddlStatus.Items.Insert(0, new ListItem(sSelect, "0"));

                    // Table 3 holds detail lines already added to this GRN; when it has rows they
                    // replace the empty grid and the ViewState copy that lnkSaveGRN_Click checks.
                    dt = ds.Tables[3];

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        gvGRNDetails.DataSource = dt;
                        gvGRNDetails.DataBind();
                        this.ViewState["GRNDetails"] = dt;
                    }
                }


            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        /// <summary>
        /// Clears the request grid first so a failed or empty lookup leaves it blank. With a match,
        /// the first row fills request id, asset name and quantity and selects the brand whose
        /// display text equals AssetBrand. The request id and asset name boxes then stay locked
        /// until LoadInitialData unlocks them.
        /// </summary>
        protected void btnFetchRequestDetails_Click(object sender, EventArgs e)
        {
            DataTable dt = new DataTable();
            try
            {
                gvRequestDetails.DataSource = dt;
                gvRequestDetails.DataBind();

                this.ViewState["RequestDetails"] = dt;

                dt = clsAssetDetails.fncGetRequestDetailsforGRN("GetRequestDetails", txtRequestId.Text.Trim());

                if (dt != null && dt.Rows.Count > 0)
                {
                    gvRequestDetails.DataSource = dt;
                    gvRequestDetails.DataBind();

                    this.ViewState["RequestDetails"] = dt;
                    txtRequestId.Text = dt.Rows[0]["RequestId"].ToString().Trim();
                    txtAssetName.Text = dt.Rows[0]["AssetName"].ToString().Trim();
                    // Clearing before selecting avoids two selected items, which a single-select
                    // list rejects at render. When no brand text matches, nothing is selected and
                    // the list shows its first item, the placeholder.
                    ddlAssetBrand.ClearSelection();
                    ListItem brand = ddlAssetBrand.Items.FindByText(dt.Rows[0]["AssetBrand"].ToString().Trim());
                    if (brand != null) brand.Selected = true;
                    txtQty.Text = dt.Rows[0]["RequestQty"].ToString().Trim();
                    txtRequestId.Attributes.Add("readonly", "readonly");
                    txtAssetName.Attributes.Add("readonly", "readonly");


                }


            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        protected void lnkCancel_Click(object sender, EventArgs e)
        {
            try
            {

                // With endResponse false the thread is not aborted, so the rest of this request's
                // page lifecycle still runs before the browser follows the redirect.
                Response.Redirect("~/Purchase/frmGRN.aspx", false);
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Clear uses the same redirect as Cancel, which drops all unsaved form state.
        /// </summary>
        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {

                Response.Redirect("~/Purchase/frmGRN.aspx", false);

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Completes the GRN named in the read-only number box only if the ViewState detail table
        /// has rows. It then reloads, which fetches a fresh next GRN number and its detail lines. A
        /// false result from the completion call shows nothing.
        /// </summary>
        protected void lnkSaveGRN_Click(object sender, EventArgs e)
        {

            bStatus = false;
            DataTable dt = new DataTable();
            try
            {

                dt = (DataTable)this.ViewState["GRNDetails"];

                if (dt != null && dt.Rows.Count > 0)
                {
                    bStatus = clsAssetDetails.fncCompleteGRN(txtGRNNo.Text.Trim());

                    if (bStatus)
                    {
                        JSAlert.Show("GRN Completed Successfully");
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
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        /// <summary>
        /// Sends every form value to clsAssetDetails, with each dropdown's selected value ("0" for
        /// the placeholder) and quantity and purchase date as trimmed text. On success the text
        /// boxes are cleared and LoadInitialData rebuilds the lists and reloads the detail lines,
        /// which also returns every dropdown to its placeholder.
        /// </summary>
        protected void lnkAddAssetDetails_Click(object sender, EventArgs e)
        {
            decimal dPrice;
            dPrice = 0;
            string sLoginname = "";
            bStatus = false;
            try
            {
                // With no UserName in session, ToString throws a NullReferenceException that the
                // catch shows and logs, so nothing is added.
                sLoginname = Session["UserName"].ToString().Trim();
                // An empty price is sent as 0. Otherwise Convert.ToDecimal parses with the current
                // culture, so "125.50" gives 125.50m, while text such as "12a" throws a
                // FormatException that ends in the catch.
                if (txtPrice.Text.Trim() != "")
                {
                    dPrice = Convert.ToDecimal(txtPrice.Text);
                }

                bStatus = clsAssetDetails.fncAddAssetDetailsToGRN(txtGRNNo.Text.Trim(), txtRequestId.Text.Trim(), txtAssetName.Text.Trim(),

                    ddlAssetBrand.SelectedValue.Trim(), ddlVendor.SelectedValue.Trim(),
                                  txtQty.Text.Trim(), dPrice,txtPurchaseDate.Text.Trim(), sLoginname, ddlDepartment.SelectedValue.Trim(),
                                   ddlLocation.SelectedValue.Trim(), ddlCategory.SelectedValue.Trim(), ddlSubCategory.SelectedValue.Trim(),
                                   ddlStatus.SelectedValue.Trim(), ddlClass.SelectedValue.Trim(), ddlBlock.SelectedValue.Trim(), ddlFloor.SelectedValue.Trim(), ddlRoom.SelectedValue.Trim());

                if (bStatus)
                {
                    fncClearData();
                    LoadInitialData();
                }
            }

            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        /// <summary>
        /// Page method called from client script with a prefix. Each matching request id becomes
        /// one string with the same id on both sides of a pipe, so id 105 returns "105|105". If the
        /// search fails, including when it returns a null table, the error is logged and the ids
        /// gathered so far, possibly none, are returned.
        /// </summary>
        [WebMethod]
        public static string[] GetRequesIdForGRN(string prefix)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            List<string> requestIds = new List<string>();

            try
            {

                dt = clsAssetDetails.fncSearchRequestIdForGRN("SearchRequestId", prefix);



                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    requestIds.Add(string.Format("{0}",
                        dt.Rows[i]["RequestId"].ToString().Trim()) + "|" +
                        string.Format("{0}", dt.Rows[i]["RequestId"].ToString().Trim()));
                }
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog("GetRequesIdForGRN", MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                // The table is null if the search returned null, so it is disposed only when set.
                if (dt != null)
                {
                    dt.Dispose();
                }
            }

            return requestIds.ToArray();
        }




        /// <summary>
        /// Deletes one detail line by the GRN id and request id held in the hidden fields with mode
        /// "Delete". It then reloads, so the grid and its ViewState copy reflect the removal before
        /// the message is shown.
        /// </summary>
        protected void btnDelete_Click(object sender, EventArgs e)
        {
            bStatus = false;

            try
            {


                bStatus = clsAssetDetails.fncDeleteDataforGRN("Delete", hdGRNid.Value , hdReqid.Value);
                if (bStatus)
                {
                    LoadInitialData();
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
        /// Clears only the text boxes; the dropdowns are reset by the LoadInitialData call that
        /// follows in lnkAddAssetDetails_Click.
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
