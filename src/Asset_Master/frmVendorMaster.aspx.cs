/*
 * Serves the vendor master page: a paged, searchable grid of vendors and a form of contact and tax
 * fields that saves or deletes one vendor. LoadInitialData fetches the current page and records
 * the total count. fncRepeaterInitialPaging and the pager handler then hand that count to the
 * pager control. The vendor key travels in hdVendorCode, which both save and delete send and then
 * clear on success.
 */
using AssetMobileApplication.UserControls;
using System;
using System.Data;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace AssetMobileApplication.Asset_Master
{
    public partial class frmVendorMaster : Page
    {
        private string sFormName = "frmVendorMaster";
        private string sSearch = "";
        /// <summary>
        /// These fields start fresh on every request. pagenum is 0 unless the pager handler sets
        /// it, and totalCount is 0 until LoadInitialData reads it.
        /// </summary>
        private int pagenum;
        private int totalCount;
        private int pagesize = 10;
        private bool btrue = true;
        private bool bfalse = false;
        public object VendorPaging
        {
            get;
            private set;
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {

                LoadInitialData();
                txtVendorName.Focus();
                // Must follow LoadInitialData, because it gives the pager the totalCount that call
                // read.
                fncRepeaterInitialPaging();
            }

        }
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            DataTable dt = null;
            try
            {
                sSearch = txtSearch.Text;
                // Mode "1" with the search text and page returns one table of rows, each carrying
                // the overall match count in totcount. Only the first row's count is read.
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforVendorMaster("1", sSearch, pagenum, pagesize);
                if (ds.Tables.Count > 0)
                {
                    dt = new DataTable();
                    dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        totalCount = Convert.ToInt32(dt.Rows[0]["totcount"]);
                    }
                    gvVendor.DataSource = ds.Tables[0];
                    gvVendor.DataBind();
                }

                // The pager shows when the total fills at least one page of 10. A total of 25
                // shows it, and a total of 7 hides it.
                if (pagesize <= totalCount)
                {
                    VendorMasterPagination.Visible = btrue;
                }
                else
                {
                    VendorMasterPagination.Visible = bfalse;
                }

            }
            catch (Exception ex)
            {
                // Failures are both shown as an alert and written to the error log.
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (ds != null)
                {
                    ds.Dispose();
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
        public void fncRepeaterInitialPaging()
        {
            try
            {

                VendorMasterPagination.CurrentPageIndex = pagenum;
                VendorMasterPagination.PageSize = pagesize;
                VendorMasterPagination.TotalCount = totalCount;
                VendorMasterPagination.BindPager();
            }
            catch (Exception err)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, err);
            }
        }
        protected void Vendor_PaginationButtonClick(object sender, PagingEventArgs e)
        {
            try
            {
                // pagenum is set before the reload that sends it to the query. The total is set
                // after, once the reload has read it.
                VendorMasterPagination.CurrentPageIndex = pagenum = e.NewPageIndex;
                LoadInitialData();
                VendorMasterPagination.TotalCount = totalCount;
                VendorMasterPagination.PageSize = pagesize;
                VendorMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {

            }

        }
        protected void lnkSearchGrid_Click(object sender, EventArgs e)
        {
            DataSet ds = null;
            try
            {

                sSearch = txtSearch.Text;
                ds = new DataSet();
                // pagenum is 0 on this postback, so a search starts at the first page. The pager
                // is rebuilt afterwards with the new total.
                ds = BLL.Master.clsAssetDetails.fncLoadInitialDataforVendorMaster("1", sSearch, pagenum, pagesize);
                gvVendor.DataSource = ds.Tables[0];
                gvVendor.DataBind();
                LoadInitialData();
                fncRepeaterInitialPaging();
                txtSearch.Focus();
                txtSearch.Attributes.Add("onfocus", "this.select()");

            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);

            }
            finally
            {
                if (ds != null)
                {
                    ds.Dispose();
                }
            }

        }
        protected void lnkSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The key comes from hdVendorCode, not a text box, and an empty value is sent when
                // no vendor was loaded into it. A missing UserName session entry throws, and the
                // catch reports it.
                if (BLL.Master.clsMasters.fncSaveVendorMaster(hdVendorCode.Value.Trim(), txtVendorName.Text.Trim(),
                    txtAddress.Text.Trim(), txtCity.Text.Trim(), txtState.Text.Trim(), txtCountry.Text.Trim(),
                    txtPostalCode.Text.Trim(), txtMailId.Text.Trim(), txtMobileNo.Text.Trim(), txtGSTIN.Text.Trim(),
                    Session["UserName"].ToString()))
                {
                    LoadInitialData();
                    // Cleared after a successful save so the next save does not send this vendor's
                    // key.
                    hdVendorCode.Value = "";
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Vendor Details Saved Successfully');", true);

                }

            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }


        }

        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            string strMode = "Delete";
            try
            {
                // A false result leaves the grid and the hidden key as they were and shows no
                // message.
                if (BLL.Master.clsMasters.fncDeleteVendorMaster(strMode, hdVendorCode.Value))
                {
                    LoadInitialData();
                    hdVendorCode.Value = "";
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('Vendor Details Deleted Successfully');", true);

                }

            }
            catch (Exception ex)
            {
                DataAccess.BAL.JSAlert.Show(ex.Message);
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }

        }


    }
}
