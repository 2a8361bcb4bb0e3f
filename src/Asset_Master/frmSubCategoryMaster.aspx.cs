/*
 * Serves the subcategory master page: a paged, searchable grid of subcategories plus a form that
 * saves or deletes one. LoadInitialData fetches the grid page and one category list in a single
 * call and records the total count. The pager setup and the pager handler pass that count on, so
 * LoadInitialData must run before them. A second category list is filled straight from a query on
 * the category table. A save sends the values of both lists with the typed code and name, and a
 * successful save or delete reloads the grid.
 */
using AssetMobileApplication.UserControls;
using BLL.Master;
using DataAccess.BAL;
using DBAccess;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AssetMobileApplication.Asset_Master
{
    public partial class frmSubCategoryMaster : Page
    {
        /// <summary>
        /// Read once, when the class is first used. A missing dbConnString entry would make that
        /// first use throw.
        /// </summary>
        public static string dbConn = ConfigurationManager.ConnectionStrings["dbConnString"].ConnectionString;

        string sSelect = "--Select--";
        private string sFormName = "frmSubCategoryMaster";
        private string sSearch = "";
        /// <summary>
        /// A new page object serves each request, so pagenum starts at 0 and totalCount stays 0
        /// until LoadInitialData reads it.
        /// </summary>
        private int pagenum;
        private int totalCount;
        private int pagesize = 10;
        private bool btrue = true;
        private bool bfalse = false;
        public object SubCategoryPaging
        {
            get;
            private set;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                LoadInitialData();
                fncRepeaterInitialPaging();
                txtSubCategoryCode.Focus();
                fncEnterKeyEventforFocus();
                // Fills the second category list, which LoadInitialData does not touch.
                PopulateCategoryDropDown();
            }
        }
        public void LoadInitialData()
        {
            DataSet ds = new DataSet();
            DataTable dt = null;
            try
            {
                sSearch = txtSearch.Text;
                // Mode "1" returns the grid rows, with the overall count in totcount, in the first
                // table. The categories, keyed by CategoryCode, come in the second table.
                ds = clsAssetDetails.fncLoadInitialDataforSubCategoryMaster("1", sSearch, pagenum, pagesize);
                if (ds.Tables.Count > 0)
                {
                    dt = new DataTable();
                    dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        totalCount = Convert.ToInt32(dt.Rows[0]["totcount"]);
                    }
                    gvSubCategory.DataSource = ds.Tables[0];
                    gvSubCategory.DataBind();
                }

                if (ds.Tables[1].Rows.Count > 0)
                {
                    // No placeholder is inserted here, so the first category stays selected until
                    // the user picks another.
                    ddlCategoryName.DataSource = ds.Tables[1];
                    ddlCategoryName.DataValueField = "CategoryCode";
                    ddlCategoryName.DataTextField = "CategoryName";
                    ddlCategoryName.DataBind();
                }
                // With 10 rows per page, the pager shows at a total of 10 or more and hides at 9
                // or fewer, including when no rows match.
                if (pagesize <= totalCount)
                {
                    SubCategoryMasterPagination.Visible = btrue;
                }
                else
                {
                    SubCategoryMasterPagination.Visible = bfalse;
                }

                return;
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                return;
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

                SubCategoryMasterPagination.CurrentPageIndex = pagenum;
                SubCategoryMasterPagination.PageSize = pagesize;
                SubCategoryMasterPagination.TotalCount = totalCount;
                SubCategoryMasterPagination.BindPager();
            }
            catch (Exception err)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, err);
            }
        }

        private void PopulateCategoryDropDown()
        {
            {
                // Each category name serves as both text and value, so a save receives the name,
                // while ddlCategoryName gives the code. When no category is chosen, a save sends
                // the placeholder's empty value.
                DataTable dt = DataAccess.DAL.clsDAL.GetDataFromDataTable("SELECT Name FROM tbl_M_Category");

                ddlCategoryNames.DataSource = dt;
                ddlCategoryNames.DataTextField = "Name";
                ddlCategoryNames.DataValueField = "Name";
                ddlCategoryNames.DataBind();
                ddlCategoryNames.Items.Insert(0, new ListItem("Select Category", ""));
            }
        }

        protected void SubCategory_PaginationButtonClick(object sender, PagingEventArgs e)
        {
            try
            {

                // Order matters here. The new page index goes into pagenum before the reload uses
                // it, and the total is set only after the reload has read it.
                SubCategoryMasterPagination.CurrentPageIndex = pagenum = e.NewPageIndex;
                LoadInitialData();
                SubCategoryMasterPagination.TotalCount = totalCount;
                SubCategoryMasterPagination.PageSize = pagesize;
                SubCategoryMasterPagination.BindPager();
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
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
                // pagenum is 0 on this postback, so a search shows the first page of matches. The
                // pager is rebuilt afterwards with the new total.
                ds = clsAssetDetails.fncLoadInitialDataforSubCategoryMaster("1", sSearch, pagenum, pagesize);
                gvSubCategory.DataSource = ds.Tables[0];
                gvSubCategory.DataBind();
                LoadInitialData();
                fncRepeaterInitialPaging();
                txtSearch.Focus();
                txtSearch.Attributes.Add("onfocus", "this.select()");

            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);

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

                // Passes the selected value of both category lists: the code from ddlCategoryName
                // and the name from ddlCategoryNames. A missing UserName session entry throws, and
                // the catch reports it.
                if (clsMasters.fncSaveSubCategoryMaster(txtSubCategoryCode.Text.Trim(),
                   txtSubCategoryName.Text.Trim(),ddlCategoryName.SelectedValue.Trim(),ddlCategoryNames.SelectedValue.Trim(),
                    Session["UserName"].ToString()))
                {
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('SubCategory Saved Successfully');", true);

                }


            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog("frmSubCategoryMaster", MethodBase.GetCurrentMethod().Name, ex);
            }


        }

        protected void lnkDelete_Click(object sender, EventArgs e)
        {
            string strMode = "Delete";
            try
            {
                // Deletes by the code in hdSubCategoryCode. Only a true result reloads the grid
                // and shows the popup.
                if (clsMasters.fncDeleteSubCategoryMaster(strMode,hdSubCategoryCode.Value))
                {
                    LoadInitialData();
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "script", "fncPopupMessageBox('SubCategory Details Deleted Successfully');", true);

                }

            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        public void fncEnterKeyEventforFocus()
        {
            try
            {
                // Each box passes the rendered client id of its next target to the client
                // controlEnter handler: the code box to the name box, and the name box to the save
                // link.
                txtSubCategoryCode.Attributes.Add("onkeydown", "return controlEnter('" + txtSubCategoryName.ClientID + "', event)");
                txtSubCategoryName.Attributes.Add("onkeydown", "return controlEnter('" + lnkSave.ClientID + "', event)");
             
            }
            catch (Exception ex)
            {
                JSAlert.Show(ex.Message);
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                // With false the response is not ended, so no abort reaches the catch. The reload
                // runs as a first GET and resets the form.
                Response.Redirect("~/Asset_Master/frmSubCategoryMaster.aspx",false);
            }
            catch (Exception ex)
            {
                clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
