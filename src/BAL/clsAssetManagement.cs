/*
 * Wraps the asset hand-over and asset disposal stored procedures as static calls that the pages
 * can use. Each read method puts its arguments into SqlParameter objects and hands them to clsDAL.
 * That call returns a DataSet or a DataTable, which the method passes on as it comes. Each save
 * method wraps one procedure name and its parameters in a clsTransactionInfo, places it alone in a
 * list, and returns the bool from clsDAL.ExecuteQueryList. Several methods share one procedure, so
 * the @Mode value picks the query. Errors are rethrown to the calling page, not turned into an
 * empty result or false.
 */
using DataAccess.BAL;
using DataAccess.DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace AssetMobileApplication.BAL
{
    public class clsAssetManagement
    {
        public static DataSet fncLoadDataForAssetHandOver(string sMode)
        {
            DataSet dsResult = new DataSet();
            try
            {
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
                    new SqlParameter("@Mode", sMode)
                 };

                dsResult = clsDAL.GetDataFromDataSetWithSqlAdapter(_SqlParameter, "USP_GetDataForAssetHandover");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsResult;
        }
        public static DataSet fncLoadDataForAssetHandOver(string sMode, string EmpCode)
        {
            DataSet dsResult = new DataSet();
            try
            {
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
                    new SqlParameter("@Mode", sMode),
                     new SqlParameter("@Empcode", EmpCode)
                 };

                dsResult = clsDAL.GetDataFromDataSetWithSqlAdapter(_SqlParameter, "USP_GetDataForAssetHandover");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dsResult;
        }
        public static bool fncSaveAssetHandOvers(string Employee, string ApprovedBy, string AssetDetails, string Remarks, string Assetcode, string HandOverDate, string User)
        {
            bool status = false;
            try
            {
                // ExecuteQueryList takes a list of procedure-plus-parameters entries, and here the
                // list holds exactly one.
                List<clsTransactionInfo> arrSqlQuery = new List<clsTransactionInfo>();
                clsTransactionInfo _SqlSPInfo = new clsTransactionInfo
                {
                    sSpName = "USP_SaveAssetHandOver"
                };
                // Only the hand-over date is reshaped, through clsCommon.fncGetDateFormat, before
                // it is bound. Every other value is bound as the string it arrived as.
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
            new SqlParameter("@Employee", Employee),
            new SqlParameter("@ApprovedBy", ApprovedBy),
            new SqlParameter("@AssetDetails", AssetDetails),
            new SqlParameter("@HandOverDate", clsCommon.fncGetDateFormat(HandOverDate)),
            new SqlParameter("@Remarks", Remarks),
            new SqlParameter("@User", User),
                new SqlParameter("@Assetcode", Assetcode)
                };
                _SqlSPInfo.spValues = _SqlParameter;
                arrSqlQuery.Add(_SqlSPInfo);
                status = clsDAL.ExecuteQueryList(arrSqlQuery);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return status;
        }

        public static DataTable fncLoadDataforAssetDisposal(string sMode)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
                    new SqlParameter("@Mode", sMode)
                 };

                dtResult = clsDAL.GetDataFromDataTableWithSqlAdapter(_SqlParameter, "USP_GetDataForAssetDisposal");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtResult;
        }
        public static DataTable fncGetAssetDetails(string sMode, string sAssetCode)
        {
            DataTable dt = new DataTable();
            try
            {
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
                 new SqlParameter("@Mode", sMode),
                 new SqlParameter("@Data", sAssetCode)
                 };

                dt = clsDAL.GetDataFromDataTableWithSqlAdapter(_SqlParameter, "sp_GetDataforAssetDetails");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }
        public static DataTable fncSearchAssetCodeForAssetDisposal(string sMode, string sData)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
                    new SqlParameter("@Mode", sMode),
                    new SqlParameter("@AssetCode", sData)
                 };

                dtResult = clsDAL.GetDataFromDataTableWithSqlAdapter(_SqlParameter, "USP_GetDataForAssetDisposal");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtResult;
        }
        /// <summary>
        /// Saves a disposal with the date reformatted by clsCommon.fncGetDateFormat. The price
        /// stays a string, so any numeric conversion or rejection happens inside the procedure.
        /// </summary>
        public static bool fncSaveAssetDisposal(string AssetCode, string DisposedDate, string DisposedBy, string DisposedPrice, string Remarks, string User)
        {
            bool status = false;
            try
            {
                List<clsTransactionInfo> arrSqlQuery = new List<clsTransactionInfo>();
                clsTransactionInfo _SqlSPInfo = new clsTransactionInfo
                {
                    sSpName = "USP_SaveAssetDisposal"
                };
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
            new SqlParameter("@AssetCode", AssetCode),
            new SqlParameter("@DisposedDate", clsCommon.fncGetDateFormat(DisposedDate)),
            new SqlParameter("@DisposedBy", DisposedBy),
            new SqlParameter("@DisposedPrice", DisposedPrice),
            new SqlParameter("@Remarks", Remarks),
            new SqlParameter("@User", User)
                 };
                _SqlSPInfo.spValues = _SqlParameter;
                arrSqlQuery.Add(_SqlSPInfo);
                status = clsDAL.ExecuteQueryList(arrSqlQuery);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return status;
        }
        public static DataTable fncLoadDataforAssetDisposalList(string sMode)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
                    new SqlParameter("@Mode", sMode)
                 };

                dtResult = clsDAL.GetDataFromDataTableWithSqlAdapter(_SqlParameter, "USP_GetDataForAssetDisposal");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dtResult;
        }
        public static bool fncRevertAssetDisposal(string sMode, string AssetCode)
        {
            bool status = false;
            try
            {
                List<clsTransactionInfo> arrSqlQuery = new List<clsTransactionInfo>();
                clsTransactionInfo _SqlSPInfo = new clsTransactionInfo
                {
                    sSpName = "USP_SaveAssetDisposalApproval"
                };
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
            new SqlParameter("@Mode", sMode),
            new SqlParameter("@AssetCode", AssetCode)
                 };
                _SqlSPInfo.spValues = _SqlParameter;
                arrSqlQuery.Add(_SqlSPInfo);
                status = clsDAL.ExecuteQueryList(arrSqlQuery);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return status;
        }

        /// <summary>
        /// Sends the asset details, remarks and user with the mode, and no asset code. This is the
        /// approval counterpart of fncRevertAssetDisposal on the same procedure.
        /// </summary>
        public static bool fncSaveAssetDisposalApproval(string sMode, string AssetDetails, string Remarks, string User)
        {
            bool status = false;
            try
            {
                List<clsTransactionInfo> arrSqlQuery = new List<clsTransactionInfo>();
                clsTransactionInfo _SqlSPInfo = new clsTransactionInfo
                {
                    sSpName = "USP_SaveAssetDisposalApproval"
                };
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
            new SqlParameter("@Mode", sMode),
            new SqlParameter("@AssetDetails", AssetDetails),
            new SqlParameter("@Remarks", Remarks),
            new SqlParameter("@User", User)
                 };
                _SqlSPInfo.spValues = _SqlParameter;
                arrSqlQuery.Add(_SqlSPInfo);
                status = clsDAL.ExecuteQueryList(arrSqlQuery);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return status;
        }
        public static bool fncSaveAssetDisposal(string AssetCode, string DisposedDate, string DisposedBy, string DisposedPrice, string Remarks, string User, string sFile)
        {
            bool status = false;
            try
            {
                List<clsTransactionInfo> arrSqlQuery = new List<clsTransactionInfo>();
                clsTransactionInfo _SqlSPInfo = new clsTransactionInfo
                {
                    sSpName = "USP_SaveAssetDisposal"
                };
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
            new SqlParameter("@AssetCode", AssetCode),
            new SqlParameter("@DisposedDate", clsCommon.fncGetDateFormat(DisposedDate)),
            new SqlParameter("@DisposedBy", DisposedBy),
            new SqlParameter("@DisposedPrice", DisposedPrice),
            new SqlParameter("@Remarks", Remarks),
            new SqlParameter("@User", User),
            new SqlParameter("@FileContent",sFile)
                 };
                _SqlSPInfo.spValues = _SqlParameter;
                arrSqlQuery.Add(_SqlSPInfo);
                status = clsDAL.ExecuteQueryList(arrSqlQuery);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return status;
        }
        public static bool fncSaveAssetHandOver(string Employee, string ApprovedBy, string AssetDetails, string Remarks, string HandOverDate, string User, string File)
        {
            bool status = false;
            try
            {
                List<clsTransactionInfo> arrSqlQuery = new List<clsTransactionInfo>();
                clsTransactionInfo _SqlSPInfo = new clsTransactionInfo
                {
                    sSpName = "USP_SaveAssetHandOver"
                };
                SqlParameter[] _SqlParameter = new SqlParameter[]
                {
            new SqlParameter("@Employee", Employee),
            new SqlParameter("@ApprovedBy", ApprovedBy),
            new SqlParameter("@AssetDetails", AssetDetails),
            new SqlParameter("@HandOverDate", clsCommon.fncGetDateFormat(HandOverDate)),
            new SqlParameter("@Remarks", Remarks),
            new SqlParameter("@User", User),
            new SqlParameter("@FileContent",File)
                 };
                _SqlSPInfo.spValues = _SqlParameter;
                arrSqlQuery.Add(_SqlSPInfo);
                status = clsDAL.ExecuteQueryList(arrSqlQuery);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return status;
        }
    }
}
