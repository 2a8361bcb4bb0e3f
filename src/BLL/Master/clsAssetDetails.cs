/*
 * Wraps the asset-management screens' database work in static methods, each of which calls one
 * stored procedure. Write methods put the procedure name and an array of named SqlParameter
 * objects into a clsTransactionInfo and wrap it in a one-item list. They pass that list to
 * clsDAL.ExecuteQueryList and return its bool. Read methods hand their parameter array and
 * procedure name to clsDAL's DataTable or DataSet adapter helpers and return what comes back. No
 * method keeps state between calls, and none depends on another having run first. Every method
 * catches any exception only to throw it again, so database errors reach the caller.
 */
using DataAccess.BAL;
using DataAccess.DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace BLL.Master
{
    /// <summary>
    /// Holds no instance data. Its only members are a shared singleton reference, procedure-name
    /// constants and static wrapper methods, so the methods can be called from any thread without
    /// setup beyond what clsDAL needs.
    /// </summary>
    public class clsAssetDetails
    {
        /// <summary>
        /// Set once by the static constructor and returned by Instance; no static method in the
        /// class reads it, since they all work without an instance.
        /// </summary>
        private static readonly clsAssetDetails AssetDetails;
        /// <summary>
        /// Procedure names that more than one method uses, or that were pulled out as constants.
        /// sp_SaveAssetDetails serves both fncSaveAssetDetails and fncEditAssetDetails, and
        /// USP_LoadAsetRequestData serves both fncGetDataforAssetNameTransfer and
        /// fncLoadInitialDataforAssetRequest. Renaming one of these changes every method that uses
        /// it. Many other methods write their procedure name as a literal inside the method.
        /// </summary>
        private const string sp_SaveAssetDetails = "sp_SaveAssetDetails";
        private const string sp_GetDataforAssetDetails = "sp_GetDataforAssetDetails";
        private const string sp_LoadDataforAsset = "sp_LoadDataforAsset";
        private const string sp_AssetTransfer = "sp_AssetTransfer";
        private const string sp_GetDataforAssetTransfer = "sp_GetDataforAssetTransfer";
        private const string sp_GetDataforAssetVerification = "sp_GetDataforAssetVerification";
        /// <summary>
        /// Shared by fncGetDataforAssetNameTransfer and fncLoadInitialDataforAssetRequest, which
        /// send the same two parameters to it.
        /// </summary>
        private const string USP_LoadAsetRequestData = "USP_LoadAsetRequestData";
        private const string SP_SavePRNPrint = "SP_SavePRNPrint";
        private const string SP_SaveServiceHistory = "SP_SaveServiceHistory";
        private const string sp_DeleteDocument = "sp_DeleteDocument";

        /// <summary>
        /// The static constructor runs once, before the first access to the class. That makes
        /// Instance non-null whenever it is read.
        /// </summary>
        static clsAssetDetails()
        {
            AssetDetails = new clsAssetDetails();
        }

        /// <summary>
        /// The constructor is protected, so an instance comes only from this class or a derived one.
        /// </summary>
        protected clsAssetDetails()
        { }
        /// <summary>
        /// Every method shown is static and called through the class name, so this property gives
        /// access to an object with no members of its own beyond those from object.
        /// </summary>
        public static clsAssetDetails Instance
        {
            get { return AssetDetails; }
        }

        /// <summary>
        /// Sends every field of one asset, its image bytes and a table of documents to
        /// sp_SaveAssetDetails as a single call. The array slots follow the procedure's parameter
        /// names, not the argument order. sCubical is the tenth argument but lands in slot 37, and
        /// sBlock, sFloor and sRoom come just before it. The date arguments are strings passed
        /// through as given, unlike fncAssetTransfer, which reformats its date first.
        /// </summary>
        public static bool fncSaveAssetDetails(string sAssetCode, string sAssetName, string sClass, string sCategory, string sSubCategoryCode, string sDepartment, string sEmployee, string sLocation, string sBrand, string sCubical, string sModel, string sSerialNo, string sVendor, string sDateAcquired, string sStatus, string sWarranty, string sWarrantyStartDate, string sWarrantyEndDate, string sWarrantyCaution, string sAMC, string sAMCVendor, string sAMCStartDate, string sAMCEndDate, int iAMCAmount, string sComprehensiveAMC, string sDepreciationMethod, int iTotalCost, int iAssetLife, int iSalvageValue, decimal dDepreciationRate, byte[] AssetImage, string sUserName, string sUnit, int iUnitPrice, int iPurchasePrice, string sBlock, string sFloor, string sRoom, DataTable dtDocuments)
        {
            bool bReturn = false;
            try
            {
                // ExecuteQueryList takes a list so that several procedure calls can be batched.
                // Here the list carries exactly one entry.
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = sp_SaveAssetDetails;
                // The length 39 must match the highest index used plus one. Adding a parameter
                // without growing the array throws IndexOutOfRangeException. Growing it without
                // filling the new slot leaves a null element in the array passed on.
                SqlParameter[] sqlParam = new SqlParameter[39];
                sqlParam[0] = new SqlParameter("@AssetCode", sAssetCode);
                sqlParam[1] = new SqlParameter("@AssetName", sAssetName);
                sqlParam[2] = new SqlParameter("@Class", sClass);
                sqlParam[3] = new SqlParameter("@Category", sCategory);
                sqlParam[4] = new SqlParameter("@SubCategoryCode", sSubCategoryCode);
                sqlParam[5] = new SqlParameter("@Department", sDepartment);
                sqlParam[6] = new SqlParameter("@Employee", sEmployee);
                sqlParam[7] = new SqlParameter("@Location", sLocation);
                sqlParam[8] = new SqlParameter("@Brand", sBrand);
                // Model follows Brand directly here because Cubical was moved to the end of the
                // array.
                sqlParam[9] = new SqlParameter("@Model", sModel);
                sqlParam[10] = new SqlParameter("@SerialNo", sSerialNo);
                sqlParam[11] = new SqlParameter("@Vendor", sVendor);
                sqlParam[12] = new SqlParameter("@DateAcquired", sDateAcquired);
                sqlParam[13] = new SqlParameter("@Status", sStatus);
                sqlParam[14] = new SqlParameter("@Warranty", sWarranty);
                sqlParam[15] = new SqlParameter("@WarrantyStartDate", sWarrantyStartDate);
                sqlParam[16] = new SqlParameter("@WarrantyEndDate", sWarrantyEndDate);
                sqlParam[17] = new SqlParameter("@WarrantyCaution", sWarrantyCaution);
                sqlParam[18] = new SqlParameter("@AMC", sAMC);
                sqlParam[19] = new SqlParameter("@AMCVendor", sAMCVendor);
                sqlParam[20] = new SqlParameter("@AMCStartDate", sAMCStartDate);
                sqlParam[21] = new SqlParameter("@AMCEndDate", sAMCEndDate);
                // AMCAmount, TotalCost, SalvageValue, UnitPrice and PurchasePrice arrive as int,
                // so amounts with fractions cannot be sent through this method.
                sqlParam[22] = new SqlParameter("@AMCAmount", iAMCAmount);
                sqlParam[23] = new SqlParameter("@ComprehensiveAMC", sComprehensiveAMC);
                sqlParam[24] = new SqlParameter("@DepreciationMethod", sDepreciationMethod);
                sqlParam[25] = new SqlParameter("@TotalCost", iTotalCost);
                // The procedure parameter is named @UsefulLife while the argument is iAssetLife,
                // so a search for one name will not find the other.
                sqlParam[26] = new SqlParameter("@UsefulLife", iAssetLife);
                sqlParam[27] = new SqlParameter("@SalvageValue", iSalvageValue);
                // This value is a decimal, so fractional rates such as 12.5 are
                // passed through unchanged.
                sqlParam[28] = new SqlParameter("@DepreciationRate", dDepreciationRate);
                // The image goes to the database as raw bytes, while fncSaveAssetImage stores a
                // URL string instead.
                sqlParam[29] = new SqlParameter("@AssetImage", AssetImage);
                // The argument named sUserName is bound to @UserId, and the procedure receives it
                // under that name.
                sqlParam[30] = new SqlParameter("@UserId", sUserName);
                sqlParam[31] = new SqlParameter("@Unit", sUnit);
                sqlParam[32] = new SqlParameter("@UnitPrice", iUnitPrice);
                sqlParam[33] = new SqlParameter("@PurchasePrice", iPurchasePrice);
                sqlParam[34] = new SqlParameter("@Block", sBlock);
                sqlParam[35] = new SqlParameter("@Floor", sFloor);
                sqlParam[36] = new SqlParameter("@Room", sRoom);
                sqlParam[37] = new SqlParameter("@Cubical", sCubical);
                // A DataTable value makes ADO.NET send the parameter as a table-valued parameter.
                // The table's columns must therefore match the table type the procedure declares,
                // in order and type.
                sqlParam[38] = new SqlParameter("@typeSaveAsset", dtDocuments);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                // The initial false is never returned on its own. On success it is overwritten
                // here, and on failure the catch throws, so the result is exactly what
                // ExecuteQueryList reports.
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                // Rethrowing means callers must handle exceptions themselves; a failed call is
                // never turned into a false return.
                throw ex;
            }
            return bReturn;
        }

        /// <summary>
        /// Returns one table from sp_GetDataforAssetDetails. Both the mode and the data are passed
        /// as strings, and the procedure decides from them which rows come back.
        /// </summary>
        public static DataTable fncGetAssetDetails(string sMode, string sData)
        {
            // This empty table is only a placeholder. The helper's result replaces it on success,
            // and the catch rethrows on failure, so the empty table itself is never returned.
            DataTable dtDataTable = new DataTable();
            try
            {
                 dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Data", sData)
                }, sp_GetDataforAssetDetails);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }

        public static bool fncSaveImportServicehistory(string Assetcode, string AssetName, string MachineName, string MachineNo, string Category, string DateofBreak, string DetailsofBreak, string Corrective, string DateonCompletion, string Parts, string hrs, string signature, string Remarks, string user)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = SP_SaveServiceHistory;
                // Fourteen slots for indexes 0 to 13; the count must track the assignments below.
                SqlParameter[] sqlParam = new SqlParameter[14];
                sqlParam[0] = new SqlParameter("@AssetCode", Assetcode);
                sqlParam[1] = new SqlParameter("@Description", AssetName);
                sqlParam[2] = new SqlParameter("@MACHINENAME", MachineName);
                sqlParam[3] = new SqlParameter("@MACHINENO", MachineNo); 
                sqlParam[4] = new SqlParameter("@CATEGORY", Category);
                sqlParam[5] = new SqlParameter("@DATEOFBREAKDOWN", DateofBreak);
                sqlParam[6] = new SqlParameter("@DETAILSOFBREAKDOWN", DetailsofBreak);
                sqlParam[7] = new SqlParameter("@CORRECTIVEACTION", Corrective);
                sqlParam[8] = new SqlParameter("@DATEONCOMPLETION", DateonCompletion);
                sqlParam[9] = new SqlParameter("@PRTSREPLACED", Parts);
                sqlParam[10] = new SqlParameter("@STOPHRS", hrs);
                sqlParam[11] = new SqlParameter("@SIGNATURE", signature);
                sqlParam[12] = new SqlParameter("@REMARKS", Remarks);
                sqlParam[13] = new SqlParameter("@UserName", user);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }
        /// <summary>
        /// Reads service history for one asset code. The procedure name is a literal here, not one
        /// of the class constants.
        /// </summary>
        public static DataTable fncGetImportServicehistory(string Assetcode)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Assetcode", Assetcode)
                }, "sp_GetServiceHistory");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        /// <summary>
        /// Returns a DataSet rather than a DataTable, so each result set the procedure selects
        /// arrives as its own table in dsDataSet.Tables, in the order the procedure returns them.
        /// </summary>
        public static DataSet fncLoadInitialDataforAssetDetails(string sMode, string sData)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Data", sData)
                }, sp_LoadDataforAsset);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }

        public static DataSet fncLoadInitialDataforEmployeeMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadEmployeeMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }

        public static DataSet fncLoadInitialDataforVendorMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadVendorMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        /// <summary>
        /// Department master page loader. It adds one to the zero-based page index before sending
        /// it, as the other master loaders do.
        /// </summary>
        public static DataSet fncLoadInitialDataforDepartmentMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadDepartmentMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        public static DataSet fncLoadInitialDataforBrandMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadBrandMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        /// <summary>
        /// Category master page loader, with the same four parameters and the same one-based page
        /// conversion as the sibling loaders.
        /// </summary>
        public static DataSet fncLoadInitialDataforCategoryMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadCategoryMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }

        /// <summary>
        /// Sub-category master page loader. If the paging rule changes, the "+ 1" must change in
        /// every one of these loader methods, since each builds its own parameter array.
        /// </summary>
        public static DataSet fncLoadInitialDataforSubCategoryMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadSubCategoryMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        public static DataSet fncLoadInitialDataforLocationMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadLocationMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        /// <summary>
        /// Block master page loader, following the same Mode, Searchtxt, PageNum + 1 and PageSize
        /// parameter list.
        /// </summary>
        public static DataSet fncLoadInitialDataforBlockMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadBlockMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        /// <summary>
        /// Floor master page loader; the DataSet lets the procedure return the page rows and any
        /// other result sets as separate tables.
        /// </summary>
        public static DataSet fncLoadInitialDataforFloorMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadFloorMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        /// <summary>
        /// Room master page loader with the same one-based page conversion.
        /// </summary>
        public static DataSet fncLoadInitialDataforRoomMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadRoomMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        /// <summary>
        /// Cubical master page loader with the same one-based page conversion.
        /// </summary>
        public static DataSet fncLoadInitialDataforCubicalMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadCubicalMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        /// <summary>
        /// Class master page loader, the last of the paged master loaders, all built the same way
        /// apart from the procedure name.
        /// </summary>
        public static DataSet fncLoadInitialDataforClassMaster(string sMode, string sSearchText, int iPagenum, int iPagesize)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText),
                    new SqlParameter("@PageNum", iPagenum + 1),
                    new SqlParameter("@PageSize", iPagesize)
                }, "sp_GetDataForLoadClassMaster");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        /// <summary>
        /// Records a move of an asset to a new department, employee and place through
        /// sp_AssetTransfer. Unlike the asset save, the assigned date is passed through
        /// clsCommon.fncGetDateFormat before binding, so callers hand in the date string in the
        /// form that helper expects.
        /// </summary>
        public static bool fncAssetTransfer(string sAssetCode, string sDepartment, string sEmployee, string sLocation, string sBlock, string sFloor, string sRoom, string sCubical, string sAssignedDate, string sAssignedBy, string sComments, string sUserId)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = sp_AssetTransfer;
                // Thirteen slots, indexes 0 to 12, including the fixed status value added by this
                // method.
                SqlParameter[] sqlParam = new SqlParameter[13];
                sqlParam[0] = new SqlParameter("@AssetCode", sAssetCode);
                sqlParam[1] = new SqlParameter("@Department", sDepartment);
                sqlParam[2] = new SqlParameter("@Employee", sEmployee);
                sqlParam[3] = new SqlParameter("@Location", sLocation);
                sqlParam[4] = new SqlParameter("@Block", sBlock);
                sqlParam[5] = new SqlParameter("@Floor", sFloor);
                sqlParam[6] = new SqlParameter("@Room", sRoom);
                sqlParam[7] = new SqlParameter("@Cubical", sCubical);
                // Only this date is reformatted. If fncGetDateFormat throws on a badly formed
                // string, the exception leaves through the catch below before the procedure is
                // called.
                sqlParam[8] = new SqlParameter("@AssignedDate", clsCommon.fncGetDateFormat(sAssignedDate));
                sqlParam[9] = new SqlParameter("@AssignedBy", sAssignedBy);
                sqlParam[10] = new SqlParameter("@Comments", sComments);
                // The literal 1 is boxed and bound as an int value. Only the literal 0 converts
                // implicitly to SqlDbType and would select the type-taking constructor overload
                // instead, so changing this constant to 0 would change how the parameter is built.
                sqlParam[11] = new SqlParameter("@Status", 1);
                sqlParam[12] = new SqlParameter("@UserId", sUserId);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }
        /// <summary>
        /// Returns every result set of sp_GetDataforAssetTransfer for the given mode and data, as
        /// tables of a DataSet.
        /// </summary>
        public static DataSet fncGetDataforAssetTransfer(string sMode, string sData)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Data", sData)
                }, sp_GetDataforAssetTransfer);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }

        /// <summary>
        /// Despite its name, it calls USP_LoadAsetRequestData with the same two parameters as
        /// fncLoadInitialDataforAssetRequest. The two methods therefore send identical calls for
        /// identical arguments.
        /// </summary>
        public static DataSet fncGetDataforAssetNameTransfer(string sMode, string sData)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Data", sData)
                }, USP_LoadAsetRequestData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        public static DataSet fncGetDataforAssetVerification(string sAssetCode, string sLocation)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@AssetCode", sAssetCode),
                    new SqlParameter("@Location", sLocation)
                }, sp_GetDataforAssetVerification);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        public static DataTable fncGetAssetDetailsReport(string sPageNum, string sPageSize, string sClassCode, string sCategoryCode, string sSubCategoryCode, string sDepartmentCode, string sEmployeeCode, string sLocationCode, string sBrandCode, string sVendorCode, string room)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", "Load"),
                    new SqlParameter("@PageNum", sPageNum),
                    new SqlParameter("@PageSize", sPageSize),
                    new SqlParameter("@ClassCode",sClassCode),
                    new SqlParameter("@CategoryCode", sCategoryCode),
                    new SqlParameter("@SubCategoryCode",sSubCategoryCode),
                    new SqlParameter("@DepartmentCode", sDepartmentCode),
                    new SqlParameter("@EmployeeCode",sEmployeeCode),
                    new SqlParameter("@LocationCode", sLocationCode),
                    new SqlParameter("@BrandCode",sBrandCode),
                    new SqlParameter("@VendorCode", sVendorCode),
                    new SqlParameter("@Room",room)
                }, "sp_LoadAssetDetailsReport");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        /// <summary>
        /// Calls the same procedure, with the same parameters, as fncGetDataforAssetNameTransfer,
        /// and returns all of its result sets.
        /// </summary>
        public static DataSet fncLoadInitialDataforAssetRequest(string sMode, string sData)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Data", sData)
                }, USP_LoadAsetRequestData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        /// <summary>
        /// Saves one asset request through USP_SaveAsetRequest. The quantity is a string, so
        /// whether it is numeric is checked, if at all, by the procedure.
        /// </summary>
        public static bool fncSaveAssetRequestDetails(string RequestId, string AssetName, string AssetBrand, string RequestBy, string RequestDepartment, string RequestQty, string Remarks, string User)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = "USP_SaveAsetRequest";
                // Eight slots, matching indexes 0 to 7 below.
                SqlParameter[] sqlParam = new SqlParameter[8];
                sqlParam[0] = new SqlParameter("@RequestId", RequestId);
                sqlParam[1] = new SqlParameter("@AssetName", AssetName);
                sqlParam[2] = new SqlParameter("@AssetBrand", AssetBrand);
                sqlParam[3] = new SqlParameter("@RequestBy", RequestBy);
                sqlParam[4] = new SqlParameter("@RequestDepartment", RequestDepartment);
                sqlParam[5] = new SqlParameter("@RequestQty", RequestQty);
                sqlParam[6] = new SqlParameter("@Remarks", Remarks);
                sqlParam[7] = new SqlParameter("@User", User);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }
        public static DataTable fncSearchRequestId(string sMode, string sData)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", sMode),
					new SqlParameter("@RequestId", sData)
				}, "USP_GetDataforRequestApproval");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        /// <summary>
        /// Same procedure and parameters as fncSearchRequestId. The mode chosen by the caller
        /// decides what the procedure returns.
        /// </summary>
        public static DataTable fncGetRequestDetails(string sMode, string sData)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", sMode),
					new SqlParameter("@RequestId", sData)
				}, "USP_GetDataforRequestApproval");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        public static bool fncSaveAssetRequestApproval(string sMode, string RequestId, string RequestStatus)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = "USP_GetDataforRequestApproval";
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@Mode", sMode);
                sqlParam[1] = new SqlParameter("@RequestId", RequestId);
                sqlParam[2] = new SqlParameter("@RequestStatus", RequestStatus);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }

        /// <summary>
        /// Loads GRN screen data from USP_GetDataforGRN as a DataSet, filtered by the search text.
        /// </summary>
        public static DataSet fncLoadInitialDataforGRN(string sMode, string sSearchText)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@Searchtxt", sSearchText)
                }, "USP_GetDataforGRN");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }

        public static bool fncDeleteDataforGRN(string sMode, string sSearchText, string sRequestId)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = "USP_GetDataforGRN";
                SqlParameter[] sqlParam = new SqlParameter[3];
                sqlParam[0] = new SqlParameter("@Mode", sMode);
                sqlParam[1] = new SqlParameter("@Searchtxt", sSearchText);
                sqlParam[2] = new SqlParameter("@RequestId", sRequestId);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }
        public static DataTable fncGetRequestDetailsforGRN(string sMode, string sData)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", sMode),
					new SqlParameter("@RequestId", sData)
				}, "USP_GetDataforGRN");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        /// <summary>
        /// Same parameters and procedure as fncGetRequestDetailsforGRN; only the mode value passed
        /// in can make the results differ.
        /// </summary>
        public static DataTable fncSearchRequestIdForGRN(string sMode, string sData)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", sMode),
					new SqlParameter("@RequestId", sData)
				}, "USP_GetDataforGRN");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        /// <summary>
        /// Adds one asset line to a GRN through USP_SaveGRN. Price is a decimal, so fractional
        /// amounts such as 249.99 pass through unchanged. Qty stays a string, and the location and
        /// classification fields are sent as given.
        /// </summary>
        public static bool fncAddAssetDetailsToGRN(string GRNno, string RequestId, string AssetName, string BrandName, string Vendor, string Qty, decimal Price, string DeliveryNote, string User, string Department, string Location, string Category, string Subcategory, string Status, string Class, string Block, string Floor, string Room)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = "USP_SaveGRN";
                // Eighteen slots for indexes 0 to 17; extending the GRN line needs both this
                // length and a new assignment.
                SqlParameter[] sqlParam = new SqlParameter[18];
                sqlParam[0] = new SqlParameter("@GRNno", GRNno);
                sqlParam[1] = new SqlParameter("@RequestId", RequestId);
                sqlParam[2] = new SqlParameter("@AssetName", AssetName);
                sqlParam[3] = new SqlParameter("@BrandName", BrandName);
                sqlParam[4] = new SqlParameter("@Vendor", Vendor);
                sqlParam[5] = new SqlParameter("@Qty", Qty);
                sqlParam[6] = new SqlParameter("@Price", Price);
                sqlParam[7] = new SqlParameter("@DeliveryNote", DeliveryNote);
                sqlParam[8] = new SqlParameter("@User", User);                
                sqlParam[9] = new SqlParameter("@Department", Department);
                sqlParam[10] = new SqlParameter("@Location", Location);
                sqlParam[11] = new SqlParameter("@Category", Category);
                sqlParam[12] = new SqlParameter("@SubCategory", Subcategory);
                sqlParam[13] = new SqlParameter("@Status", Status);
                sqlParam[14] = new SqlParameter("@Class", Class);
                sqlParam[15] = new SqlParameter("@Block", Block);
                sqlParam[16] = new SqlParameter("@Floor", Floor);
                sqlParam[17] = new SqlParameter("@Room", Room);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }
        /// <summary>
        /// Completes a GRN by number through USP_CompleteGRN. fncCompleteGRNApi does the same with
        /// USP_CompleteGRN_Api, so the two can be switched only by choosing which method to call.
        /// </summary>
        public static bool fncCompleteGRN(string GRNNo)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = "USP_CompleteGRN";
                SqlParameter[] sqlParam = new SqlParameter[1];
                sqlParam[0] = new SqlParameter("@GRNNo", GRNNo);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }
        /// <summary>
        /// Searches by asset code in USP_GetDataforAssetAssigning. fncGetAssetAssignmentDetails and
        /// fncGetEmployeeName send this same call for the same arguments.
        /// </summary>
        public static DataTable fncSearchAssetCodeForAssetAssigning(string sMode, string sData)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", sMode),
					new SqlParameter("@AssetCode", sData)
				}, "USP_GetDataforAssetAssigning");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        public static DataTable fncGetAssetAssignmentDetails(string sMode, string sAssetCode)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", sMode),
					new SqlParameter("@AssetCode", sAssetCode)
				}, "USP_GetDataforAssetAssigning");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }

        /// <summary>
        /// Reads assignment information for one asset from spGetAssetAssignmentInfo, with no mode
        /// parameter.
        /// </summary>
        public static DataTable AssetAssigndetailsValues(string sAssetCode)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@AssetCode", sAssetCode)
                }, "spGetAssetAssignmentInfo");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }

        /// <summary>
        /// Returns the movement rows sp_GetAssetMovementDetails gives for one asset code.
        /// </summary>
        public static DataTable fncGetAssetMovementDetails(string sAssetCode)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
                    new SqlParameter("@AssetCode", sAssetCode)
                }, "sp_GetAssetMovementDetails");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        /// <summary>
        /// Returns every result set of sp_GetAssetDetails for one asset code, so the caller reads
        /// them by table index.
        /// </summary>
        public static DataSet fncGetAssetDetailsforAssetAssigning(string sAssetCode)
        {
            DataSet dsDataSet = new DataSet();
            try
            {
                dsDataSet = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@AssetCode", sAssetCode)
				}, "sp_GetAssetDetails");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsDataSet;
        }
        /// <summary>
        /// Another call into USP_GetDataforAssetAssigning with the mode and asset code. The
        /// returned columns depend on the mode sent, not on anything in this method.
        /// </summary>
        public static DataTable fncGetEmployeeName(string sMode, string sAssetCode)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", sMode),
					new SqlParameter("@AssetCode", sAssetCode)
				}, "USP_GetDataforAssetAssigning");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }

        /// <summary>
        /// Saves an assignment through sp_AssetAssigning with fourteen parameters. The assigned
        /// date is normalized with clsCommon.fncGetDateFormat, as in fncAssetTransfer. The mode is
        /// supplied by the caller and sent first.
        /// </summary>
        public static bool fncSaveAssetAssigning(string Mode, string AssetCode, string Department, string Employee, string Block, string Floor, string Cubical, string Room, string AssignedDate, string AssignedBy, string Comments, string Location, string SerialNo,string User)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = "sp_AssetAssigning";
                SqlParameter[] sqlParam = new SqlParameter[14];
                sqlParam[0] = new SqlParameter("@Mode", Mode);
                sqlParam[1] = new SqlParameter("@AssetCode", AssetCode);
                sqlParam[2] = new SqlParameter("@Department", Department);
                sqlParam[3] = new SqlParameter("@Employee", Employee);
                sqlParam[4] = new SqlParameter("@Block", Block);
                sqlParam[5] = new SqlParameter("@Floor", Floor);
                sqlParam[6] = new SqlParameter("@Cubical", Cubical);
                sqlParam[7] = new SqlParameter("@Room", Room);
                // Reformatting happens here, before the call, so a date string that the helper
                // rejects stops the save before any database work.
                sqlParam[8] = new SqlParameter("@AssignedDate", clsCommon.fncGetDateFormat(AssignedDate));
                sqlParam[9] = new SqlParameter("@AssignedBy", AssignedBy);
                sqlParam[10] = new SqlParameter("@Comments", Comments);
                sqlParam[11] = new SqlParameter("@Location", Location);
                sqlParam[12] = new SqlParameter("@SerialNo", SerialNo);
                sqlParam[13] = new SqlParameter("@User", User);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }
                public static bool fncSaveAssetAssignings(string Mode, string AssetCode, string DepartmentIds, string EmployeeId, string BlockId, string FloorId, string CubicalId, string RoomId, string AssignedDate, string AssignedBy, string Comments, string AssignedDueDate, string LocationId, string SerialNo,string User)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = "sp_AssetAssigning";
                // Fifteen slots, one more than fncSaveAssetAssigning, for the due date at index
                // 14.
                SqlParameter[] sqlParam = new SqlParameter[15];
                sqlParam[0] = new SqlParameter("@Mode", Mode);
                sqlParam[1] = new SqlParameter("@AssetCode", AssetCode);
                sqlParam[2] = new SqlParameter("@Department", DepartmentIds);
                sqlParam[3] = new SqlParameter("@Employee", EmployeeId);
                sqlParam[4] = new SqlParameter("@Block", BlockId);
                sqlParam[5] = new SqlParameter("@Floor", FloorId);
                sqlParam[6] = new SqlParameter("@Cubical", CubicalId);
                sqlParam[7] = new SqlParameter("@Room", RoomId);
                // The assigned date goes through fncGetDateFormat, but the due date at index 14 is
                // sent exactly as the caller passed it.
                sqlParam[8] = new SqlParameter("@AssignedDate", clsCommon.fncGetDateFormat(AssignedDate));
                sqlParam[9] = new SqlParameter("@AssignedBy", AssignedBy);
                sqlParam[10] = new SqlParameter("@Comments", Comments);
                sqlParam[11] = new SqlParameter("@Location", LocationId);
                sqlParam[12] = new SqlParameter("@SerialNo", SerialNo);
                sqlParam[13] = new SqlParameter("@User", User);
                sqlParam[14] = new SqlParameter("@AssignedDueDate", AssignedDueDate);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }
        /// <summary>
        /// Reads audit rows from USP_GetDataforAssetAudit filtered by place and employee.
        /// fncLoadDataforUnAssignedAssetAudit sends the identical parameter list to the same
        /// procedure, so the caller's mode is what separates the two.
        /// </summary>
        public static DataTable fncLoadDataforAssetAudit(string Mode, string Department, string Location, string Block, string Floor,string Room, string Cubical, string Employee)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", Mode),
					new SqlParameter("@Department", Department),
					new SqlParameter("@Location", Location),
                    new SqlParameter("@Block", Block),
                    new SqlParameter("@Floor", Floor),
                    new SqlParameter("@Room", Room),
					new SqlParameter("@Cubical", Cubical),
					new SqlParameter("@Employee", Employee)
				}, "USP_GetDataforAssetAudit");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        /// <summary>
        /// Same eight parameters and procedure as fncLoadDataforAssetAudit; pass the mode the
        /// procedure uses for unassigned assets to get those rows.
        /// </summary>
        public static DataTable fncLoadDataforUnAssignedAssetAudit(string Mode, string Department, string Location, string Block, string Floor, string Room, string Cubical, string Employee)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", Mode),
					new SqlParameter("@Department", Department),
					new SqlParameter("@Location", Location),
                    new SqlParameter("@Block", Block),
                    new SqlParameter("@Floor", Floor),
                    new SqlParameter("@Room", Room),
					new SqlParameter("@Cubical", Cubical),
					new SqlParameter("@Employee", Employee)
				}, "USP_GetDataforAssetAudit");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        public static DataTable fncSearchAssetCodeForAssetAudit(string sMode, string sData)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", sMode),
					new SqlParameter("@AssetCode", sData)
				}, "USP_GetDataforAssetAudit");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }

        /// <summary>
        /// Although it saves, this method goes through the read helper rather than
        /// ExecuteQueryList. It returns the table the procedure selects, not a bool. dtAsset is
        /// sent as a table-valued parameter, so its columns must fit the procedure's table type.
        /// </summary>
        public static DataTable fncSaveAssetAudit(DataTable dtAsset, string Method, string user)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@AssetData", dtAsset),
					new SqlParameter("@Method", Method),
					new SqlParameter("@User", user)
				}, "USP_SaveAssetAudit");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        /// <summary>
        /// Stores an image reference as a URL string with remarks, through USP_SaveAssetImage. It
        /// does not store image bytes, as the asset save does.
        /// </summary>
        public static bool fncSaveAssetImage(string AssetCode, string ImageUrl, string Remarks, string User)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = "USP_SaveAssetImage";
                SqlParameter[] sqlParam = new SqlParameter[4];
                sqlParam[0] = new SqlParameter("@AssetCode", AssetCode);
                sqlParam[1] = new SqlParameter("@ImageUrl", ImageUrl);
                sqlParam[2] = new SqlParameter("@Remarks", Remarks);
                sqlParam[3] = new SqlParameter("@User", User);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }
        /// <summary>
        /// Looks up image data by asset code. fncGetAllAssetImage sends the same call, and only the
        /// mode value differs between their uses.
        /// </summary>
        public static DataTable fncSearchAssetCodeForAssetImage(string sMode, string sData)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", sMode),
					new SqlParameter("@AssetCode", sData)
				}, "USP_GetDataforAssetImage");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
        /// <summary>
        /// Same procedure and parameters as fncSearchAssetCodeForAssetImage; the mode passed
        /// decides the rows returned.
        /// </summary>
        public static DataTable fncGetAllAssetImage(string sMode, string sData)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Mode", sMode),
					new SqlParameter("@AssetCode", sData)
				}, "USP_GetDataforAssetImage");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }

        /// <summary>
        /// Records a print request through SP_SavePRNPrint: the label content string and the
        /// printer name are sent as given.
        /// </summary>
        public static bool fncSavePrint(string PRN, string Printer)
        {
        bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = SP_SavePRNPrint;
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@PRN", PRN);
                sqlParam[1] = new SqlParameter("@PrinterName", Printer);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }
        /// <summary>
        /// Fetches label data for one template code from SP_GetPRNLabel and returns its first
        /// table.
        /// </summary>
        public static DataTable fncGetPRN(string sTemplate)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] { new SqlParameter("@Templatecode", sTemplate) }, "SP_GetPRNLabel");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }

        public static bool fncSaveAssetImportDetails(string sAssetName, string sClass, string sCategory, string sSubCategoryCode, string sDepartment, string sLocation, string sBrand, string sModel, string sSerialNo, string sVendor, string sDateAcquired, string sStatus, string sWarranty, string sWarrantyStartDate, string sWarrantyEndDate, string sWarrantyCaution, string sAMC, string sAMCVendor, string sAMCStartDate, string sAMCEndDate, string sAMCAmount, string sComprehensiveAMC, string sDepreciationMethod, string sTotalCost, string sAssetLife, string sSalvageValue, string sUserName, string sUnit, string sUnitPrice, string sPurchasePrice)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = "SP_SaveAssetImportData";
                // Thirty slots for indexes 0 to 29; the count must follow any added or removed
                // column.
                SqlParameter[] sqlParam = new SqlParameter[30];
                sqlParam[0] = new SqlParameter("@AssetName", sAssetName);
                sqlParam[1] = new SqlParameter("@Class", sClass);
                sqlParam[2] = new SqlParameter("@Category", sCategory);
                sqlParam[3] = new SqlParameter("@SubCategory", sSubCategoryCode);
                sqlParam[4] = new SqlParameter("@Department", sDepartment);
                sqlParam[5] = new SqlParameter("@Location", sLocation);
                sqlParam[6] = new SqlParameter("@Brand", sBrand);
                sqlParam[7] = new SqlParameter("@Model", sModel);
                sqlParam[8] = new SqlParameter("@SerialNo", sSerialNo);
                sqlParam[9] = new SqlParameter("@Vendor", sVendor);
                sqlParam[10] = new SqlParameter("@DateAcquired", sDateAcquired);
                sqlParam[11] = new SqlParameter("@Status", sStatus);
                sqlParam[12] = new SqlParameter("@Warranty", sWarranty);
                sqlParam[13] = new SqlParameter("@WarrantyStartDate", sWarrantyStartDate);
                sqlParam[14] = new SqlParameter("@WarrantyEndDate", sWarrantyEndDate);
                sqlParam[15] = new SqlParameter("@WarrantyCaution", sWarrantyCaution);
                sqlParam[16] = new SqlParameter("@AMC", sAMC);
                sqlParam[17] = new SqlParameter("@AMCVendor", sAMCVendor);
                sqlParam[18] = new SqlParameter("@AMCStartDate", sAMCStartDate);
                sqlParam[19] = new SqlParameter("@AMCEndDate", sAMCEndDate);
                sqlParam[20] = new SqlParameter("@AMCAmount", sAMCAmount);
                sqlParam[21] = new SqlParameter("@ComprehensiveAMC", sComprehensiveAMC);
                sqlParam[22] = new SqlParameter("@DepreciationMethod", sDepreciationMethod);
                sqlParam[23] = new SqlParameter("@TotalCost", sTotalCost);
                sqlParam[24] = new SqlParameter("@UsefulLife", sAssetLife);
                sqlParam[25] = new SqlParameter("@SalvageValue", sSalvageValue);
                sqlParam[26] = new SqlParameter("@UserId", sUserName);
                sqlParam[27] = new SqlParameter("@Unit", sUnit);
                sqlParam[28] = new SqlParameter("@UnitPrice", sUnitPrice);
                sqlParam[29] = new SqlParameter("@PurchasePrice", sPurchasePrice);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }

        /// <summary>
        /// Completes a GRN through USP_CompleteGRN_Api, otherwise built exactly like
        /// fncCompleteGRN.
        /// </summary>
        public static bool fncCompleteGRNApi(string GRNNo)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = "USP_CompleteGRN_Api";
                SqlParameter[] sqlParam = new SqlParameter[1];
                sqlParam[0] = new SqlParameter("@GRNNo", GRNNo);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }

        /// <summary>
        /// Removes one named document from an asset through sp_DeleteDocument. The asset code and
        /// document name are the only keys sent.
        /// </summary>
        public static bool fncDeleteAssetDocument(string sAssetcode, string sDocumentName)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = sp_DeleteDocument;
                SqlParameter[] sqlParam = new SqlParameter[2];
                sqlParam[0] = new SqlParameter("@AssetCode", sAssetcode);
                sqlParam[1] = new SqlParameter("@DocumentName", sDocumentName);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }

        /// <summary>
        /// Builds the same 39 parameters as fncSaveAssetDetails and calls the same
        /// sp_SaveAssetDetails. On the C# side an edit and a save are identical calls, and the
        /// procedure tells them apart by the values sent. Any parameter added to one method must be
        /// added to the other in the same slot.
        /// </summary>
        public static bool fncEditAssetDetails(string sAssetCode, string sAssetName, string sClass, string sCategory, string sSubCategoryCode, string sDepartment, string sEmployee, string sLocation, string sBrand, string sCubical, string sModel, string sSerialNo, string sVendor, string sDateAcquired, string sStatus, string sWarranty, string sWarrantyStartDate, string sWarrantyEndDate, string sWarrantyCaution, string sAMC, string sAMCVendor, string sAMCStartDate, string sAMCEndDate, int iAMCAmount, string sComprehensiveAMC, string sDepreciationMethod, int iTotalCost, int iAssetLife, int iSalvageValue, decimal dDepreciationRate, byte[] AssetImage, string sUserName, string sUnit, int iUnitPrice, int iPurchasePrice, string sBlock, string sFloor, string sRoom, DataTable dtDocuments)
        {
            bool bReturn = false;
            try
            {
                List<clsTransactionInfo> lstTransactionInfo = new List<clsTransactionInfo>();
                clsTransactionInfo objTransactionInfo = new clsTransactionInfo();
                objTransactionInfo.sSpName = sp_SaveAssetDetails;
                // Must stay equal to the length in fncSaveAssetDetails, because both feed the same
                // procedure signature.
                SqlParameter[] sqlParam = new SqlParameter[39];
                sqlParam[0] = new SqlParameter("@AssetCode", sAssetCode);
                sqlParam[1] = new SqlParameter("@AssetName", sAssetName);
                sqlParam[2] = new SqlParameter("@Class", sClass);
                sqlParam[3] = new SqlParameter("@Category", sCategory);
                sqlParam[4] = new SqlParameter("@SubCategoryCode", sSubCategoryCode);
                sqlParam[5] = new SqlParameter("@Department", sDepartment);
                sqlParam[6] = new SqlParameter("@Employee", sEmployee);
                sqlParam[7] = new SqlParameter("@Location", sLocation);
                sqlParam[8] = new SqlParameter("@Brand", sBrand);
                sqlParam[9] = new SqlParameter("@Model", sModel);
                sqlParam[10] = new SqlParameter("@SerialNo", sSerialNo);
                sqlParam[11] = new SqlParameter("@Vendor", sVendor);
                sqlParam[12] = new SqlParameter("@DateAcquired", sDateAcquired);
                sqlParam[13] = new SqlParameter("@Status", sStatus);
                sqlParam[14] = new SqlParameter("@Warranty", sWarranty);
                sqlParam[15] = new SqlParameter("@WarrantyStartDate", sWarrantyStartDate);
                sqlParam[16] = new SqlParameter("@WarrantyEndDate", sWarrantyEndDate);
                sqlParam[17] = new SqlParameter("@WarrantyCaution", sWarrantyCaution);
                sqlParam[18] = new SqlParameter("@AMC", sAMC);
                sqlParam[19] = new SqlParameter("@AMCVendor", sAMCVendor);
                sqlParam[20] = new SqlParameter("@AMCStartDate", sAMCStartDate);
                sqlParam[21] = new SqlParameter("@AMCEndDate", sAMCEndDate);
                sqlParam[22] = new SqlParameter("@AMCAmount", iAMCAmount);
                sqlParam[23] = new SqlParameter("@ComprehensiveAMC", sComprehensiveAMC);
                sqlParam[24] = new SqlParameter("@DepreciationMethod", sDepreciationMethod);
                sqlParam[25] = new SqlParameter("@TotalCost", iTotalCost);
                sqlParam[26] = new SqlParameter("@UsefulLife", iAssetLife);
                sqlParam[27] = new SqlParameter("@SalvageValue", iSalvageValue);
                sqlParam[28] = new SqlParameter("@DepreciationRate", dDepreciationRate);
                sqlParam[29] = new SqlParameter("@AssetImage", AssetImage);
                sqlParam[30] = new SqlParameter("@UserId", sUserName);
                sqlParam[31] = new SqlParameter("@Unit", sUnit);
                sqlParam[32] = new SqlParameter("@UnitPrice", iUnitPrice);
                sqlParam[33] = new SqlParameter("@PurchasePrice", iPurchasePrice);
                sqlParam[34] = new SqlParameter("@Block", sBlock);
                sqlParam[35] = new SqlParameter("@Floor", sFloor);
                sqlParam[36] = new SqlParameter("@Room", sRoom);
                sqlParam[37] = new SqlParameter("@Cubical", sCubical);
                // The document table goes as a table-valued parameter here too, matching the save
                // path.
                sqlParam[38] = new SqlParameter("@typeSaveAsset", dtDocuments);
                objTransactionInfo.spValues = sqlParam;
                lstTransactionInfo.Add(objTransactionInfo);
                bReturn = clsDAL.ExecuteQueryList(lstTransactionInfo);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return bReturn;
        }

        /// <summary>
        /// Runs sp_GetCheckforEditAsset for one asset code and returns its first table. What the
        /// rows mean for editing is decided by the procedure.
        /// </summary>
        public static DataTable fncGetCheckForEdit(string sAssetcode)
        {
            DataTable dtDataTable = new DataTable();
            try
            {
                dtDataTable = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[] {
					new SqlParameter("@Assetcode", sAssetcode)
				}, "sp_GetCheckforEditAsset");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtDataTable;
        }
    }
}
