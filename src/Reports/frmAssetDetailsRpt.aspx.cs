/*
 * Builds a filtered, paged asset details report. On the first request LoadInitialData fills eight
 * filter lists from one lookup data set, each headed by a "--Select--" item valued "0". The report
 * link and the pager both go through LoadReport, which turns "0" into an empty filter, asks for
 * one page of pagesize rows and reads the overall total from the result. Page fields are not kept
 * between requests, so pagenum and totalCount start at zero on each postback and are set by the
 * calling handler before LoadReport uses them. Exceptions are caught in the methods below and
 * written to the error log, with no message shown to the user.
 */
using BLL.Master;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


namespace AssetMobileApplication.Reports
{
    public partial class frmAssetDetailsRpt : System.Web.UI.Page
    {
        /// <summary>
        /// Text of the placeholder item that heads each filter list; that item's value "0" marks no
        /// filter.
        /// </summary>
        private string sSelect = "--Select--";
        private string sFormName = "frmAssetDetailsRpt";
        /// <summary>
        /// Rows per report page, sent both to the report query and to the pager.
        /// </summary>
        private int pagesize = 4;
        /// <summary>
        /// One-based page number sent to the query; a fresh page instance starts it at 0, and
        /// LoadReport adds one before querying, so a report click asks for page 1.
        /// </summary>
        private int pagenum;
        /// <summary>
        /// Total number of rows matching the filters, read from the returned page; it stays 0 when
        /// no rows come back.
        /// </summary>
        private int totalCount;

        public object AssetDetailsPaging { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are filled only on the first GET, so postbacks keep the user's selections.
            if (!IsPostBack)
            {
                LoadInitialData();
            }
        }

        public void LoadInitialData()
        {
            DataSet objDataSet = new DataSet();
            DataTable objTable = new DataTable();
            try
            {
                // Binding an empty table clears any grid rows before the lists are reloaded.
                gvAssetDetails.DataSource = objTable;
                gvAssetDetails.DataBind();


                objDataSet = clsAssetDetails.fncLoadInitialDataforAssetDetails("LoadData", "");
                // The result sets are read by position: 0 department, 1 category, 2 location, 3
                // subcategory, 4 class, 5 employee, 6 brand, 7 vendor.
                if (objDataSet.Tables.Count > 0)
                {
                    ddlDepartment.DataSource = objDataSet.Tables[0];
                    ddlDepartment.DataValueField = "Id";
                    ddlDepartment.DataTextField = "Name";
                    ddlDepartment.DataBind();
                    // The placeholder is inserted after DataBind, which would otherwise replace
                    // it; its "0" value is what LoadReport treats as no filter.
                    ddlDepartment.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlCategory.DataSource = objDataSet.Tables[1];
                    ddlCategory.DataValueField = "Id";
                    ddlCategory.DataTextField = "Name";
                    ddlCategory.DataBind();
                    ddlCategory.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlLocation.DataSource = objDataSet.Tables[2];
                    ddlLocation.DataValueField = "Id";
                    ddlLocation.DataTextField = "Name";
                    ddlLocation.DataBind();
                    ddlLocation.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlSubCategory.DataSource = objDataSet.Tables[3];
                    ddlSubCategory.DataValueField = "Id";
                    ddlSubCategory.DataTextField = "Name";
                    ddlSubCategory.DataBind();
                    ddlSubCategory.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlClass.DataSource = objDataSet.Tables[4];
                    ddlClass.DataValueField = "Id";
                    ddlClass.DataTextField = "Name";
                    ddlClass.DataBind();
                    ddlClass.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlEmployee.DataSource = objDataSet.Tables[5];
                    ddlEmployee.DataValueField = "Id";
                    // Employee rows carry their display text in EmpName instead of Name.
                    ddlEmployee.DataTextField = "EmpName";
                    ddlEmployee.DataBind();
                    ddlEmployee.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlBrand.DataSource = objDataSet.Tables[6];
                    ddlBrand.DataValueField = "Id";
                    ddlBrand.DataTextField = "Name";
                    ddlBrand.DataBind();
                    ddlBrand.Items.Insert(0, new ListItem(sSelect, "0"));

                    ddlVendor.DataSource = objDataSet.Tables[7];
                    ddlVendor.DataValueField = "Id";
                    ddlVendor.DataTextField = "Name";
                    ddlVendor.DataBind();
                    ddlVendor.Items.Insert(0, new ListItem(sSelect, "0"));
                }
            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        public void fncRepeaterInitialPaging()
        {
            try
            {
                // The pager index is zero-based while pagenum is one-based: after a report click
                // pagenum is 1, so the pager shows index 0.
                AssetDetailsPagination.CurrentPageIndex = pagenum - 1;
                AssetDetailsPagination.PageSize = pagesize;
                // totalCount is only set by LoadReport, so this method must run after it in the
                // same request.
                AssetDetailsPagination.TotalCount = totalCount;
                AssetDetailsPagination.BindPager();
            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        #region Link Button Method
        /// <summary>
        /// Rebinding the lists replaces their items, which resets every filter to the "--Select--"
        /// entry and empties the grid; the pager is hidden with it.
        /// </summary>
        protected void lnkClear_Click(object sender, EventArgs e)
        {
            try
            {
                LoadInitialData();
                AssetDetailsPagination.Visible = false;
            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Starts a new report at page 1: pagenum is 0 in this request, LoadReport raises it to 1,
        /// and the pager is then bound to that first page.
        /// </summary>
        protected void lnkReport_Click(object sender, EventArgs e)
        {
            try
            {
                LoadReport();
                fncRepeaterInitialPaging();
            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        protected void LoadReport()
        {
            DataTable objTable = new DataTable();
            string sDepartment = "";
            string sCategory = "";
            string sBrand = "";
            string sLocation = "";
            string sSubCategory = "";
            string sClass = "";
            string sEmployee = "";
            string sVendor = "";
            try
            {
                // The grid is emptied first so that a failed or empty query leaves no rows from an
                // earlier report.
                gvAssetDetails.DataSource = objTable;
                gvAssetDetails.DataBind();

                // A list still on its placeholder sends an empty string, meaning no filter for
                // that field.
                if (ddlDepartment.SelectedValue.Trim() != "0")
                {
                    sDepartment = ddlDepartment.SelectedValue.Trim();
                }
                if (ddlCategory.SelectedValue.Trim() != "0")
                {
                    sCategory = ddlCategory.SelectedValue.Trim();
                }
                if (ddlSubCategory.SelectedValue.Trim() != "0")
                {
                    sSubCategory = ddlSubCategory.SelectedValue.Trim();
                }
                if (ddlClass.SelectedValue.Trim() != "0")
                {
                    sClass = ddlClass.SelectedValue.Trim();
                }
                if (ddlLocation.SelectedValue.Trim() != "0")
                {
                    sLocation = ddlLocation.SelectedValue.Trim();
                }
                if (ddlEmployee.SelectedValue.Trim() != "0")
                {
                    sEmployee = ddlEmployee.SelectedValue.Trim();
                }
                if (ddlBrand.SelectedValue.Trim() != "0")
                {
                    sBrand = ddlBrand.SelectedValue.Trim();
                }
                if (ddlVendor.SelectedValue.Trim() != "0")
                {
                    sVendor = ddlVendor.SelectedValue.Trim();
                }

                // Turns the zero-based pager index, or 0 on a new report, into the one-based page
                // number the query takes; for example, NewPageIndex 2 becomes page 3.
                pagenum++;
                objTable = clsAssetDetails.fncGetAssetDetailsReport(pagenum.ToString(), pagesize.ToString(), sClass, sCategory, sSubCategory, sDepartment, sEmployee, sLocation,
                    sBrand, sVendor, "");

                if (objTable.Rows.Count > 0)
                {
                    // The total of all matching rows is read from the first row's totcount column.
                    totalCount = Convert.ToInt32(objTable.Rows[0]["totcount"]);
                    gvAssetDetails.DataSource = objTable;
                    gvAssetDetails.DataBind();
                }

                // The pager shows once the total reaches one page size: with pagesize 4, a total
                // of 10 shows it and a total of 3 hides it; an empty result keeps totalCount at 0
                // and hides it.
                if (pagesize <= totalCount)
                {
                    AssetDetailsPagination.Visible = true;
                }
                else
                {
                    AssetDetailsPagination.Visible = false;
                }

            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// pagenum takes the pager's zero-based NewPageIndex, and LoadReport adds one before
        /// querying; the pager is rebound afterwards because totalCount is known only once the page
        /// has loaded.
        /// </summary>
        protected void AssetDetails_PaginationButtonClick(object sender, UserControls.PagingEventArgs e)
        {
            try
            {
                AssetDetailsPagination.CurrentPageIndex = pagenum = e.NewPageIndex;
                LoadReport();
                AssetDetailsPagination.TotalCount = totalCount;
                AssetDetailsPagination.PageSize = pagesize;

                AssetDetailsPagination.BindPager();

            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog(sFormName, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

    }
}
