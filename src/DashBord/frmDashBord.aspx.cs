/*
 * Fills the dashboard's count labels and its subcategory grid, both only on the first request and
 * not on postbacks. The counts come from clsMasters as a DataSet with one small table per figure.
 * The grid rows are copied from a separate procedure into a local table before binding.
 */
using BLL.Master;
using DataAccess.DAL;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Services;

namespace AssetMobileApplication.DashBord
{
    public partial class frmDashBord : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                LoadData();
                BindGridView();
            }
        }
        /// <summary>
        /// Reads seven tables in a fixed order and takes the first row of each. If a table or its
        /// first row is missing, the lookup throws inside the try, the error is logged, and the
        /// labels after that point keep their markup values.
        /// </summary>
        private void LoadData()
        {
            DataSet dsCount = new DataSet();
            try
            {
                dsCount = clsMasters.fncGetDetailForDashboard();

                // This checks only that at least one table exists. Indexes 1 to 6 are still
                // assumed to be present.
                if (dsCount.Tables.Count > 0)
                {
                    lblTotalAssets.Text = dsCount.Tables[0].Rows[0]["TotalAssets"].ToString().Trim();
                    lblAssignedAssets.Text = dsCount.Tables[1].Rows[0]["AssignedAssets"].ToString().Trim();
                    lblUnassignedAssets.Text = dsCount.Tables[2].Rows[0]["UnassignedAssets"].ToString().Trim();
                    lblTotalAssetCosts.Text = dsCount.Tables[3].Rows[0]["TotalAssetCosts"].ToString().Trim();
                    lblTotalVendors.Text = dsCount.Tables[4].Rows[0]["TotalVendor"].ToString().Trim();
                    lblTotalEmployee.Text = dsCount.Tables[5].Rows[0]["TotalEmployee"].ToString().Trim();
                    lblTotalLocations.Text = dsCount.Tables[6].Rows[0]["TotalLocation"].ToString().Trim();
                }
            }
            catch (Exception ex)
            {
                DBAccess.clsErrorLog.ErrIns.WriteLog("frmDashboard", System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            finally
            {
                if (dsCount != null)
                {
                    dsCount.Dispose();
                }
            }
        }
        /// <summary>
        /// Copies SNO, Subcategory and TotalAsset into untyped string columns, so when no data
        /// comes back the grid binds to an empty table that still has those columns. This method
        /// has no try block, so a failure propagates out of Page_Load.
        /// </summary>
        private void BindGridView()
        {
            DataTable dtSubcategories = new DataTable();
            dtSubcategories.Columns.Add("SNO");
            dtSubcategories.Columns.Add("Subcategory");
            dtSubcategories.Columns.Add("TotalAsset");


            // Passes an empty parameter array because this procedure is called without arguments.
            DataSet ds = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] { }, "GetSubcategoriesForDashboard");

            // Check if dataset has data and then iterate through each row
            if (ds != null && ds.Tables.Count > 0)
            {
                // Loop through each row in the DataTable
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    string SNO = dr["SNO"].ToString();
                    string Subcategory = dr["Subcategory"].ToString();
                    string TotalAsset = dr["TotalAsset"].ToString();


                    // Add the subcategory data to the DataTable
                    dtSubcategories.Rows.Add(SNO, Subcategory, TotalAsset);
                }
            }

            gvSubcategories.DataSource = dtSubcategories;
            gvSubcategories.DataBind();
        }
    }
}
