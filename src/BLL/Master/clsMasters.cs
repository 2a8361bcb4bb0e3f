/*
 * Business-layer gateway that turns screen actions into SQL Server stored procedure calls: login,
 * menu forms, dashboard and startup data, asset verification, error logging, the master tables
 * (department, brand, category, sub-category, class, employee, location, block, floor, room,
 * cubical, vendor) and user groups, users and rights. Reads pass a SqlParameter array and a
 * procedure name to clsDAL and return its DataTable or DataSet. Writes wrap each procedure name
 * and parameter array in a clsTransactionInfo, collect the entries in a list and pass the list to
 * clsDAL.ExecuteQueryList, returning its bool. No state is kept between calls; every method builds
 * its parameters fresh. Exceptions from the data layer are rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Transactions;

using DataAccess.BAL;
using DataAccess.DAL;


namespace BLL.Master
{
    /// <summary>
    /// Every member is static and the class has no fields besides one constant, so callers use it
    /// through the type name and calls do not depend on one another.
    /// </summary>
    public class clsMasters
    {
        /// <summary>
        /// Procedure name for login. Among the methods here only fncGetDataforLogin uses this
        /// constant; every other method writes its procedure name inline.
        /// </summary>
        const string sp_Login = "sp_Login";

        /// <summary>
        /// Sends the user name and password as given to sp_Login and returns the rows it yields.
        /// The method does not look at the rows, so the caller reads the login outcome from the
        /// table, for example whether it has any row.
        /// </summary>
        public static DataTable fncGetDataforLogin(string sUserName, string sPassword)
        {
            // This empty table is replaced by the adapter result. It is never returned on failure,
            // because a failing call goes to the catch and is rethrown.
            DataTable dt = new DataTable();
            try
            {
                dt = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[]{
                new SqlParameter("@UserName",sUserName),
                new SqlParameter("@Password",sPassword)}, sp_Login);

            }
            catch (Exception ex)
            {
                // The exception is not handled here; it goes on to the caller, so a login screen
                // sees a connection or procedure error rather than an empty table.
                throw ex;
            }
            return dt;
        }
        /// <summary>
        /// Returns the forms linked to a user group through USP_GetForms. The group id is passed as
        /// a string, so any conversion to the column type happens on the database side.
        /// </summary>
        public static DataTable fncGetForms(string sUserGroupID)
        {
            DataTable dt = new DataTable();

            try
            {
                dt = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[]{
                new SqlParameter("@UserGroupId",sUserGroupID) 
                
                }, "USP_GetForms");

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }
        /// <summary>
        /// Dashboard data comes back as a DataSet because the procedure can return several result
        /// sets; the empty parameter array means sp_LoadDashBord takes no input.
        /// </summary>
        public static DataSet fncGetDetailForDashboard()
        {
            DataSet ds = new DataSet();
            try
            {
                ds = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[]{}, "sp_LoadDashBord");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }
        /// <summary>
        /// Startup data is read the same way as the dashboard: no parameters, and every result set
        /// of sp_LoadData lands as a table in the returned DataSet.
        /// </summary>
        public static DataSet fncLoadInitialData()
        {
            DataSet ds = new DataSet();
            try
            {
                ds = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[]{}, "sp_LoadData");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }
        /// <summary>
        /// Saves one verification record per row of dt. The table must have AssetCode and
        /// Description columns; sTask, locationid and sUserId are shared by every row. The result
        /// is the bool from ExecuteQueryList for the whole batch.
        /// </summary>
        public static bool SaveAssetVerification(string sTask, int locationid, DataTable dt, string sUserId)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                // The loop runs from 0 to Count - 1, so it visits every row; with 3 rows it adds 3
                // entries, and with an empty table the list handed on is empty.
                for (int i = 0; i <= dt.Rows.Count - 1; i++)
                {
                    clsTransactionInfo objTran = new clsTransactionInfo();
                    objTran.sSpName = "sp_SaveAssetVerification";

                    // Each row's values are converted with ToString and trimmed, so " A01 " is
                    // sent as "A01" and a DBNull cell is sent as an empty string. A missing column
                    // name makes the row indexer throw ArgumentException before anything is sent.
                    SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Task",sTask),
                           new SqlParameter("@LocationId",locationid),
                           new SqlParameter("@AssetCode",dt.Rows[i]["AssetCode"].ToString().Trim()),
                           new SqlParameter("@Description",dt.Rows[i]["Description"].ToString().Trim()),
                           new SqlParameter("@UserId",sUserId),
                        };

                    objTran.spValues = myParam;
                    lstTransaction.Add(objTran);
                }
                // The list is handed over in one call only after all rows are built, so a bad row
                // stops the method before any procedure runs.
                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the caught exception as it is, so the caller sees the
                // original failure from the loop or from ExecuteQueryList.
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        /// <summary>
        /// Looks up an asset code for a location and task through sp_GetAssetCodeforVerification.
        /// The rows it returns are what a verification screen can check before adding the asset to
        /// the table that SaveAssetVerification saves.
        /// </summary>
        public static DataTable fncGetAssetCode(string sAssetCode, int LocID, string Task)
        {
            DataTable dt = new DataTable();
            try
            {
                dt = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[]{
                new SqlParameter("@AssetCode",sAssetCode),
                new SqlParameter("@LocationId",LocID),
                new SqlParameter("@Task",Task),
                }, "sp_GetAssetCodeforVerification");

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }


        /// <summary>
        /// Writes an error entry by form name, error text and method name, using the read path, so
        /// any rows sp_WriteErrorLog selects come back as a table.
        /// </summary>
        public static DataTable fncWriteErrorLog(string FormName, string Error, string MethodName)
        {
            DataTable dt = new DataTable();
            try
            {
                dt = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[]{
                new SqlParameter("@FormName",FormName),
                new SqlParameter("@Error",Error), 
                new SqlParameter("@MethodName",MethodName), 

                }, "sp_WriteErrorLog");
            }
            catch (Exception ex)
            {
                // If logging itself fails, the exception reaches the caller, so code that calls
                // this inside its own catch block can get a second exception from here.
                throw;
            }
            return dt;
        }

        /// <summary>
        /// Saves a department by code and name with the acting user name. Whether this inserts or
        /// updates is decided by sp_SaveDepartment, since the method sends the same three values
        /// either way.
        /// </summary>
        public static bool fncSaveDepartmentMaster(string sDepartmentCode, string sDepartmentName, string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveDepartment";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@DepartmentCode",sDepartmentCode),
                           new SqlParameter("@DepartmentName",sDepartmentName),
                           new SqlParameter("@UserName",sUserName),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                // The method returns the ExecuteQueryList result unchanged; false stays false
                // unless that call reports success, because bResult starts false.
                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        /// <summary>
        /// Despite its name, this runs the department load procedure with a mode and search text
        /// through the write path, so the action taken depends on the mode value the procedure
        /// receives.
        /// </summary>
        public static bool fncDeleteDepartmentMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                // The same procedure name is used for loading and for this call; only @Mode tells
                // the procedure which action to perform.
                objTran.sSpName = "sp_GetDataForLoadDepartmentMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                // Any rows the procedure selects are not read here; only the success flag from
                // ExecuteQueryList reaches the caller.
                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// Saves a brand by code and name with the acting user. The shape matches the department
        /// save: one entry in the list, one procedure call, the success flag returned.
        /// </summary>
        public static bool fncSaveBrandMaster(string sBrandCode, string sBrandName, string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveBrand";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@BrandCode",sBrandCode),
                           new SqlParameter("@BrandName",sBrandName),
                           new SqlParameter("@UserName",sUserName),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        /// <summary>
        /// Sends mode and search text to the brand load procedure through the write path; the
        /// caller gets only the success flag, not any rows.
        /// </summary>
        public static bool fncDeleteBrandMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_GetDataForLoadBrandMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// Saves a category with a short code as well as code and name.
        /// </summary>
        public static bool fncSaveCategoryMaster(string sCategoryCode, string sCategoryName, string sShortName, string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveCategory";

                // The argument sShortName is sent under the name @ShortCode; a procedure parameter
                // renamed on either side must be matched here.
                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@CategoryCode",sCategoryCode),
                           new SqlParameter("@CategoryName",sCategoryName),
                           new SqlParameter("@ShortCode",sShortName),
                           new SqlParameter("@UserName",sUserName),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        public static bool fncDeleteCategoryMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_GetDataForLoadCategoryMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// Saves a sub-category tied to its parent category; both the parent code and the parent
        /// name are sent, so the procedure receives them as separate values.
        /// </summary>
        public static bool fncSaveSubCategoryMaster(string sSubCategoryCode, string sSubCategoryName, string sCategoryCode, string sCategoryName, string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveSubCategory";

                // The array order differs from the argument order (@UserName sits before
                // @CategoryName); each value is tied to its procedure parameter by the name given,
                // not by position.
                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@SubCategoryCode",sSubCategoryCode),
                           new SqlParameter("@SubCategoryName",sSubCategoryName),
                           new SqlParameter("@CategoryCode",sCategoryCode),
                           new SqlParameter("@UserName",sUserName),
                           new SqlParameter("@CategoryName",sCategoryName),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        /// <summary>
        /// Runs the sub-category load procedure with a mode and search text through the write path
        /// and returns the success flag.
        /// </summary>
        public static bool fncDeleteSubCategoryMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_GetDataForLoadSubCategoryMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// Fifteen values are sent to sp_SaveEmployee. Location, block, floor, room and cubical
        /// are passed as the text given and are not checked against the site tables here.
        /// </summary>
        public static bool fncSaveEmployeeMaster(string sEmployeeCode, string sFirstName, string sLastName, string sDepartment, string sDesignation
                                            , string sEmail, string sContactNumber, string sLocation, string sBlock, string sFloor, string sRoom, string sCubical,string sUserName, Byte[] LicenseImage, string sLicense)
        {
            // bResult starts false and is only replaced by the ExecuteQueryList result, so on
            // success the caller gets whatever that call reports.
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveEmployee";

                // LicenseImage is a byte array, so ADO.NET infers a binary parameter type for it;
                // a null argument here leaves the parameter value null, which ADO.NET treats as
                // not supplied, so the procedure's own default or its error handling applies.
                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@EmployeeCode",sEmployeeCode),
                           new SqlParameter("@FirstName",sFirstName),
                           new SqlParameter("@LastName",sLastName),
                           new SqlParameter("@Department",sDepartment),
                           new SqlParameter("@Designation",sDesignation),
                           new SqlParameter("@Email",sEmail),
                           new SqlParameter("@ContactNumber",sContactNumber),
                           new SqlParameter("@Location",sLocation),
                           new SqlParameter("@Block",sBlock),
                           new SqlParameter("@Floor",sFloor),
                           new SqlParameter("@Room",sRoom),
                           new SqlParameter("@UserName",sUserName),
                           new SqlParameter("@Cubical",sCubical),
                           new SqlParameter("@LicenseNo",sLicense),
                           new SqlParameter("@LicenseImage",LicenseImage)

                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        /// <summary>
        /// Mode-driven call on the employee load procedure, made through the write path; rows from
        /// the procedure are discarded and the flag is returned.
        /// </summary>
        public static bool fncDeleteEmployeeMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_GetDataForLoadEmployeeMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// Saves a location, the top of the site chain that blocks, floors, rooms and cubicals
        /// below refer to by code.
        /// </summary>
        public static bool fncSaveLocationMaster(string sLocationCode, string sLocationName, string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveLocation";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@LocationCode",sLocationCode),
                           new SqlParameter("@LocationName",sLocationName),
                           new SqlParameter("@UserName",sUserName),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// Passes mode and search text to the location load procedure through the write path; what
        /// mode removes or selects is decided in sp_GetDataForLoadLocationMaster.
        /// </summary>
        public static bool fncDeleteLocationMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_GetDataForLoadLocationMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// A block is saved under a location: the parent location code and name are sent next to
        /// the block's own code and name.
        /// </summary>
        public static bool fncSaveBlockMaster(string sBlockCode, string sBlockName,string Locationcode,string LocationName, string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveBlock";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@BlockCode",sBlockCode),
                           new SqlParameter("@BlockName",sBlockName),
                           new SqlParameter("@LocationCode",Locationcode),
                           new SqlParameter("@UserName",sUserName),
                           new SqlParameter("@LocationName",LocationName),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// Block counterpart of the mode-driven calls, returning only the success flag from
        /// ExecuteQueryList.
        /// </summary>
        public static bool fncDeleteBlockMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_GetDataForLoadBlockMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// A floor carries both of its parents, location and block, each as code plus name, so the
        /// caller must supply all four values.
        /// </summary>
        public static bool fncSaveFloorMaster(string sFloorCode, string sFloorName, string sLocationCode, string sLocationName,string sBlockCode, string sBlockname,string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveFloor";

                // Seven named values go to sp_SaveFloor; the parent names come after @UserName in
                // the array, which does not matter since they are matched by name.
                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@FloorCode",sFloorCode),
                           new SqlParameter("@FloorName",sFloorName),
                           new SqlParameter("@LocationCode",sLocationCode),
                           new SqlParameter("@BlockCode",sBlockCode),
                           new SqlParameter("@UserName",sUserName),
                           new SqlParameter("@LocationName",sLocationName),
                           new SqlParameter("@BlockName",sBlockname)
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        public static bool fncDeleteFloorMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_GetDataForLoadFloorMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// A room sits under location, block and floor, so nine values are sent: its own code and
        /// name, three parent codes, three parent names and the user.
        /// </summary>
        public static bool fncSaveRoomMaster(string sRoomCode, string sRoomName, string sLocationCode, string sLocationName, string sBlockCode, string sBlockName, string sFloorCode, string sFloorname,string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveRoom";

                // Codes come first and the three parent names last; keep each name pairing intact
                // when adding a parameter, since the procedure matches by parameter name.
                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@RoomCode",sRoomCode),
                           new SqlParameter("@RoomName",sRoomName),
                           new SqlParameter("@LocationCode",sLocationCode),
                           new SqlParameter("@BlockCode",sBlockCode),
                           new SqlParameter("@FloorCode",sFloorCode),
                           new SqlParameter("@UserName",sUserName),
                           new SqlParameter("@LocationName",sLocationName),
                           new SqlParameter("@BlockName",sBlockName),
                           new SqlParameter("@FloorName",sFloorname),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        /// <summary>
        /// Mode-driven call on the room load procedure; the returned bool reflects only whether
        /// ExecuteQueryList succeeded.
        /// </summary>
        public static bool fncDeleteRoomMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_GetDataForLoadRoomMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        /// <summary>
        /// Saves a cubical, the lowest level of the site chain, with ids and names for room, floor,
        /// block and location plus remarks.
        /// </summary>
        public static bool fncSaveCubicalMaster(string sCubicalId, string sCubicalName, string RefRoomId, string RoomName, string RefFloorId, string FloorName, string RefBlockId, string BlockName, string RefLocationId, string LocationName, string Remarks, string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveCubicalMaster";

                // The cubical id and name go out as @Id and @Name, and the parents as @RefRoomId,
                // @RefFloorId, @RefBlockId and @RefLocationId, unlike the other site saves that
                // use code parameters.
                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Id",sCubicalId),
                           new SqlParameter("@Name",sCubicalName),
                           new SqlParameter("@RefRoomId",RefRoomId),
                           new SqlParameter("@RefFloorId",RefFloorId),
                           new SqlParameter("@RefBlockId",RefBlockId),
                           new SqlParameter("@RefLocationId",RefLocationId),
                           new SqlParameter("@Remarks",Remarks),
                           new SqlParameter("@UserName",sUserName),
                           new SqlParameter("@RoomName",RoomName),
                           new SqlParameter("@FloorName",FloorName),
                           new SqlParameter("@BlockName",BlockName),
                           new SqlParameter("@LocationName",LocationName),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        /// <summary>
        /// Sends mode and search text to the cubical load procedure through the write path and
        /// returns the success flag.
        /// </summary>
        public static bool fncDeleteCubicalMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_GetDataForLoadCubicalMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// Saves an equipment class under a sub-category; unlike the sub-category save, only the
        /// parent id is sent, not its name.
        /// </summary>
        public static bool fncSaveClassMaster(string sClassCode, string sClassName,string sRefSubCategoryId, string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveClass";

                // Four named values: class code, class name, parent sub-category id and acting
                // user.
                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@ClassCode",sClassCode),
                           new SqlParameter("@ClassName",sClassName),                         
                           new SqlParameter("@RefSubCategoryId",sRefSubCategoryId),
                           new SqlParameter("@UserName",sUserName),
                         
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        /// <summary>
        /// Class counterpart of the mode-driven calls through sp_GetDataForLoadClassMaster.
        /// </summary>
        public static bool fncDeleteClassMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_GetDataForLoadClassMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        /// <summary>
        /// Saves a vendor with address, contact and GSTIN fields. All eleven values are strings and
        /// pass through unchanged, so any format rules belong to the screen or the procedure.
        /// </summary>
        public static bool fncSaveVendorMaster(string sVendorCode, string sVendorName, string sAddress, string sCity, string sState, string sCountry, string sPostalCode, string sEmail, string sMobileNo, string sGSTIN, string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_SaveVendor";

                // Eleven parameters in argument order; empty strings are sent as given, while a
                // null argument leaves its parameter without a value.
                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@VendorCode",sVendorCode),
                           new SqlParameter("@VendorName",sVendorName),
                           new SqlParameter("@Address",sAddress),
                           new SqlParameter("@City",sCity),
                           new SqlParameter("@State",sState),
                           new SqlParameter("@Country",sCountry),
                           new SqlParameter("@PostalCode",sPostalCode),
                           new SqlParameter("@Email",sEmail),
                           new SqlParameter("@MobileNo",sMobileNo),
                           new SqlParameter("@GSTIN",sGSTIN),
                           new SqlParameter("@UserName",sUserName),
                         
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        /// <summary>
        /// Runs the vendor load procedure with mode and search text through the write path,
        /// returning the success flag.
        /// </summary>
        public static bool fncDeleteVendorMaster(string sMode, string sSearchText)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "sp_GetDataForLoadVendorMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Searchtxt",sSearchText),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// Reads user-group data; the mode chooses which result USP_GetDataForUserGroup returns.
        /// </summary>
        public static DataTable fncLoadDataForUserGroupMaster(string sMode)
        {
            DataTable dt = new DataTable();
            try
            {
                dt = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[]{
                     new SqlParameter("@Mode",sMode) }, "USP_GetDataForUserGroup");

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }

        public static bool fncSaveUserGroupMaster(string UserGroupName, string Remarks, string Id, string sUserName)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "USP_SaveUserGroup";

                // The id is sent with the name and remarks, so the procedure can tell an existing
                // group from a new one by it.
                SqlParameter[] myParam = new SqlParameter[]
                {
                   new SqlParameter("@UserGroupName",UserGroupName),
                   new SqlParameter("@Remarks",Remarks),
                   new SqlParameter("@Id",Id),
                   new SqlParameter("@User",sUserName)
                };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        public static bool fncDeleteUserGroup(string sMode, string Id)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "USP_GetDataForUserGroup";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Id",Id),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// Reads user-master data into a DataSet, so a mode that returns several result sets fills
        /// several tables.
        /// </summary>
        public static DataSet fncLoadUserMaster(string sMode)
        {
            DataSet ds = new DataSet();
            try
            {
                ds = clsDAL.GetDataFromDataSetWithSqlAdapter(new SqlParameter[]{
                     new SqlParameter("@Mode",sMode) }, "USP_GetDataForUserMaster");

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }
        /// <summary>
        /// Saves a user with name, password, group and acting user. The password is passed as given
        /// to USP_SaveUserMaster, the same form in which fncGetDataforLogin later sends it to
        /// sp_Login.
        /// </summary>
        public static bool fncSaveUserMaster(string Id, string UserName, string Password, string UserGroupId, string User)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "USP_SaveUserMaster";

                // Here @UserName holds the saved user's name and @User the person making the
                // change.
                SqlParameter[] myParam = new SqlParameter[]
                {
                   new SqlParameter("@Id",Id),
                   new SqlParameter("@UserName",UserName),
                   new SqlParameter("@Password",Password),
                   new SqlParameter("@UserGroupId",UserGroupId),
                   new SqlParameter("@User",User)
                };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }
        public static bool fncDeleteUser(string sMode, string Id)
        {
            bool bResult = false;
            string sError = string.Empty;

            List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
            try
            {
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "USP_GetDataForUserMaster";

                SqlParameter[] myParam = new SqlParameter[]
                        {
                           new SqlParameter("@Mode",sMode),
                           new SqlParameter("@Id",Id),
                        };

                objTran.spValues = myParam;
                lstTransaction.Add(objTran);

                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
            }
            return bResult;
        }

        /// <summary>
        /// Reads rights data for a mode through USP_GetDataforUserRights, the same procedure
        /// fncLoadUserForms calls with a user group added.
        /// </summary>
        public static DataTable fncLoadDataForUserRights(string sMode)
        {
            DataTable dt = new DataTable();
            try
            {
                dt = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[]{
                     new SqlParameter("@Mode",sMode) }, "USP_GetDataforUserRights");

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }
        /// <summary>
        /// Builds one row per active form listed in the rights table, with a serial number and a
        /// permission value computed by dbo.fncGetUserRightsPermission for the given group.
        /// </summary>
        public static DataTable fncGetUserPermissionRights(string sUserGroupId)
        {

            DataTable dt = new DataTable();
            try
            {
                // A null id becomes an empty string, and each single quote is doubled so the text
                // stays inside its SQL literal: G'1 is written as 'G''1', which SQL reads back as
                // G'1.
                string sSafeUserGroupId = (sUserGroupId ?? string.Empty).Replace("'", "''");
                // ROW_NUMBER ordered by a.FormName numbers the rows from 1, so two forms named
                // Assets and Brand get SNo 1 and 2. The inner join on a.id = b.FormID keeps only
                // rights rows that match a form, and b.IsActive = 1 drops inactive forms.
                dt = clsDAL.GetDataFromDataTable("select ROW_NUMBER() OVER(ORDER BY  a.FormName) AS SNo, b.FormID as FormID,b.FormName, dbo.fncGetUserRightsPermission('" + sSafeUserGroupId + "', a.FormName) as Permission from tbl_T_UserRights a Inner join tbl_M_Forms b on a.id = b.FormID where b.IsActive=1");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }
        public static DataTable fncLoadUserForms(string sMode, string UserGroupId)
        {
            DataTable dt = new DataTable();
            try
            {
                dt = clsDAL.GetDataFromDataTableWithSqlAdapter(new SqlParameter[]{
                     new SqlParameter("@Mode",sMode),
                     new SqlParameter("@UserGroupId",UserGroupId)
                },"USP_GetDataforUserRights");

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }
        /// <summary>
        /// Saves the view flag for one form of one group; updating several forms takes one call per
        /// form, each a separate ExecuteQueryList call.
        /// </summary>
        public static bool fncSaveUserRights(string UserGroupId, string FormId, bool bViewStatus, string User)
        {
            bool bResult = false;
            try
            {
                // The list is created inside the try, unlike the other save methods, but it is
                // used the same way: one entry, one call.
                List<clsTransactionInfo> lstTransaction = new List<clsTransactionInfo>();
                clsTransactionInfo objTran = new clsTransactionInfo();
                objTran.sSpName = "USP_SaveUserRights";

                // bViewStatus is a bool, so ADO.NET infers a bit parameter for @ViewStatus.
                SqlParameter[] myParam = new SqlParameter[]
                {
                   new SqlParameter("@UserGroupId",UserGroupId),
                   new SqlParameter("@FormID",FormId),
                   new SqlParameter("@ViewStatus",bViewStatus),
                   new SqlParameter("@User",User)
                };
                objTran.spValues = myParam;
                lstTransaction.Add(objTran);
                bResult = clsDAL.ExecuteQueryList(lstTransaction);
            }
            catch (Exception ex)
            {
                // The exception is rethrown to the caller, so a failed rights save is not reported
                // as false but as an exception.
                throw ex;
            }
            return bResult;
        }
    }
}
