/*
 * Each public method packs the page's filter strings into named SqlParameters and hands them,
 * through fncLoad, to clsDAL.GetDataFromDataTableWithSqlAdapter. clsDAL places each value by the
 * procedure's declared name, without '@' and ignoring case, so the order here need not follow the
 * procedure's. A declared parameter that is left out goes as NULL, and a given one the procedure
 * does not declare is dropped without error. A null argument also becomes NULL, while "" and "0"
 * reach the procedure as text. The result is the first result set, or an empty DataTable when
 * there is none.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess.DAL;

namespace DataAccess.BAL
{
    /// <summary>
    /// Loads the data of the report pages, the barcode page and the GRN asset creation page. Each
    /// method calls one procedure with named parameters and returns its first result set; the
    /// filters go as the pages send them ("" or "0" for no filter), dates through fncGetDateFormat.
    /// </summary>
    public class clsReports
    {
        /// <summary>
        /// Every loader goes through here, passing only a procedure name and its parameters. clsDAL
        /// opens and closes a connection for each call and has no catch, so a database exception
        /// reaches the calling page.
        /// </summary>
        static DataTable fncLoad(string sSpName, params SqlParameter[] spValues)
        {
            return clsDAL.GetDataFromDataTableWithSqlAdapter(spValues, sSpName);
        }

        public static DataTable fncLoadDataforAssetBarcode(string sDepartmentId, string sLocationId, string sCategoryId, string sSubCategoryId, string sEmployeeId, string sFromAssetCode, string sToAssetCode)
        {
            return fncLoad("USP_GetDataforAssetBarcode", new SqlParameter("@DepartmentId", sDepartmentId), new SqlParameter("@LocationId", sLocationId),
                new SqlParameter("@CategoryId", sCategoryId), new SqlParameter("@SubCategoryId", sSubCategoryId), new SqlParameter("@EmployeeId", sEmployeeId),
                new SqlParameter("@FromAssetCode", sFromAssetCode), new SqlParameter("@ToAssetCode", sToAssetCode));
        }

        public static DataTable fncLoadDataforAssetWarrantyReport(string sMode, string sLocationId, string sBlockId, string sFloorId, string sRoomId, string sDepartmentId, string sCubicalId, string sEmployeeId, string sBrandId, string sCategoryId, string sSubCategoryId, string sVendorId, string sWarranty)
        {
            return fncLoad("USP_GetDataforAssetWarrantyReport", new SqlParameter("@Mode", sMode), new SqlParameter("@LocationId", sLocationId),
                new SqlParameter("@BlockId", sBlockId), new SqlParameter("@FloorId", sFloorId), new SqlParameter("@RoomId", sRoomId),
                new SqlParameter("@DepartmentId", sDepartmentId), new SqlParameter("@CubicalId", sCubicalId), new SqlParameter("@EmployeeId", sEmployeeId),
                new SqlParameter("@BrandId", sBrandId), new SqlParameter("@CategoryId", sCategoryId), new SqlParameter("@SubCategoryId", sSubCategoryId),
                new SqlParameter("@VendorId", sVendorId), new SqlParameter("@Warranty", sWarranty));
        }

        /// <summary>
        /// Both dates go through fncGetDateFormat. A day-first value in dd/MM/yyyy or dd-MM-yyyy
        /// reaches the procedure as yyyy-MM-dd, an empty or unparsable text goes on unchanged, and
        /// a null date becomes NULL.
        /// </summary>
        public static DataTable fncLoadDataforAssetTrackingReport(string sMode, string sDepartmentId, string sLocationId, string sBlockId, string sFloorId, string sRoomId, string sCubicalId, string sEmployeeId, string sAssetCode, string sFromDate, string sToDate)
        {
            return fncLoad("USP_GetDataforAssetTrackingReport", new SqlParameter("@Mode", sMode), new SqlParameter("@DepartmentId", sDepartmentId),
                new SqlParameter("@LocationId", sLocationId), new SqlParameter("@BlockId", sBlockId), new SqlParameter("@FloorId", sFloorId),
                new SqlParameter("@RoomId", sRoomId), new SqlParameter("@CubicalId", sCubicalId), new SqlParameter("@EmployeeId", sEmployeeId),
                new SqlParameter("@AssetCode", sAssetCode), new SqlParameter("@FromDate", clsCommon.fncGetDateFormat(sFromDate)),
                new SqlParameter("@ToDate", clsCommon.fncGetDateFormat(sToDate)));
        }

        public static DataTable fncLoadDataforAssetStatusReport(string sMode, string sDepartmentId, string sLocationId, string sBrandId, string sCategoryId, string sSubCategoryId, string sVendorId, string sEmployeeId, string sStatus, string sRoomId)
        {
            return fncLoad("USP_GetDataforAssetStatusReport", new SqlParameter("@Mode", sMode), new SqlParameter("@DepartmentId", sDepartmentId),
                new SqlParameter("@LocationId", sLocationId), new SqlParameter("@BrandId", sBrandId), new SqlParameter("@CategoryId", sCategoryId),
                new SqlParameter("@SubCategoryId", sSubCategoryId), new SqlParameter("@VendorId", sVendorId), new SqlParameter("@EmployeeId", sEmployeeId),
                new SqlParameter("@Status", sStatus), new SqlParameter("@RoomId", sRoomId));
        }

        /// <summary>
        /// Filters hand-overs by asset code, employee and a date range, with the dates converted as
        /// in the tracking report.
        /// </summary>
        public static DataTable fncLoadDataforAssetHandOverReport(string sMode, string sAssetCode, string sEmployeeId, string sFromDate, string sToDate)
        {
            return fncLoad("USP_GetDataforAssetHandOverReport", new SqlParameter("@Mode", sMode), new SqlParameter("@AssetCode", sAssetCode),
                new SqlParameter("@EmployeeId", sEmployeeId), new SqlParameter("@FromDate", clsCommon.fncGetDateFormat(sFromDate)),
                new SqlParameter("@ToDate", clsCommon.fncGetDateFormat(sToDate)));
        }

        /// <summary>
        /// Same shape as the hand-over report, without the employee filter.
        /// </summary>
        public static DataTable fncLoadDataforAssetAMCReport(string sMode, string sAssetCode, string sFromDate, string sToDate)
        {
            return fncLoad("USP_GetDataforAssetAMCReport", new SqlParameter("@Mode", sMode), new SqlParameter("@AssetCode", sAssetCode),
                new SqlParameter("@FromDate", clsCommon.fncGetDateFormat(sFromDate)), new SqlParameter("@ToDate", clsCommon.fncGetDateFormat(sToDate)));
        }

        public static DataTable fncLoadDataforAssetGRN(string sMode)
        {
            return fncLoad("USP_GetDataforAssetGRNReport", new SqlParameter("@Mode", sMode));
        }

        public static DataTable fncLoadDataforAssetAuditReport(string sMode, string sDepartmentId, string sLocationId, string sBlockId, string sFloorId, string sRoomId, string sCubicalId, string sEmployeeId, string sFromDate, string sToDate, string sMethod, string sAuditCode)
        {
            return fncLoad("USP_GetDataforAssetAuditReport", new SqlParameter("@Mode", sMode), new SqlParameter("@DepartmentId", sDepartmentId),
                new SqlParameter("@LocationId", sLocationId), new SqlParameter("@BlockId", sBlockId), new SqlParameter("@FloorId", sFloorId),
                new SqlParameter("@RoomId", sRoomId), new SqlParameter("@CubicalId", sCubicalId), new SqlParameter("@EmployeeId", sEmployeeId),
                new SqlParameter("@FromDate", clsCommon.fncGetDateFormat(sFromDate)), new SqlParameter("@ToDate", clsCommon.fncGetDateFormat(sToDate)),
                new SqlParameter("@Method", sMethod), new SqlParameter("@AuditCode", sAuditCode));
        }

        public static DataTable fncLoadDataforAssetDisposalReport(string sDepartmentId, string sLocationId, string sBlockId, string sFloorId, string sRoomId, string sCubicalId, string sEmployeeId, string sFromDate, string sToDate)
        {
            return fncLoad("USP_GetDataforAssetDisposalReport", new SqlParameter("@DepartmentId", sDepartmentId),
                new SqlParameter("@LocationId", sLocationId), new SqlParameter("@BlockId", sBlockId), new SqlParameter("@FloorId", sFloorId),
                new SqlParameter("@RoomId", sRoomId), new SqlParameter("@CubicalId", sCubicalId), new SqlParameter("@EmployeeId", sEmployeeId),
                new SqlParameter("@FromDate", clsCommon.fncGetDateFormat(sFromDate)), new SqlParameter("@ToDate", clsCommon.fncGetDateFormat(sToDate)));
        }

        public static DataTable fncLoadDataforGRNHeader(string sMode)
        {
            return fncLoad("USP_GetDataforGRNHeader", new SqlParameter("@Mode", sMode));
        }

        /// <summary>
        /// Takes no mode. A null GRN number, vendor or status reaches the procedure as NULL.
        /// </summary>
        public static DataTable fncGetDataforGRNDetail(string sGRNNo, string sVendor, string sStatus)
        {
            return fncLoad("USP_GetDataforGRNDetail", new SqlParameter("@GRNNo", sGRNNo), new SqlParameter("@Vendor", sVendor), new SqlParameter("@Status", sStatus));
        }
    }
}
