/*
 * Static data-access helpers for delivery challans. Each method packs its arguments into
 * SqlParameter objects and hands them to DataAccess.DAL.clsDAL: reads use
 * GetDataFromDataSetWithSqlAdapter or GetDataFromDataTableWithSqlAdapter, and writes use
 * ExecuteQueryList with a list holding one clsTransactionInfo. Entry, approval, print and return
 * methods call USP_GetDataforDC with a caller-chosen @Mode, except the saves that go to USP_SaveDC
 * and USP_SaveDCReturn, while report methods call USP_GetDataForDCReport. No state is kept between
 * calls, date strings pass through clsCommon.fncGetDateFormat before binding, and every catch
 * rethrows, so failures reach the calling page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.ServiceModel;
using System.IO;
using Newtonsoft.Json;

using iTextSharp.text.pdf;
using iTextSharp.text;

using System.Transactions;







using System.Collections.Generic;
using DataAccess.BAL;


namespace AssetMobileApplication.BAL
{
    /// <summary>
    /// Has no fields and only static members, so callers use it without creating an instance and
    /// nothing carries over from one call to the next.
    /// </summary>
    public class clsDeliveryChallan
    {
        #region DataEntry
        public static DataSet fncLoadInitialDataforDCEntry(string sMode)
        {
            DataSet dsResult = new DataSet();
            try
            {

                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode) };
                dsResult = DataAccess.DAL.clsDAL.GetDataFromDataSetWithSqlAdapter(spValues, "USP_GetDataforDC");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dsResult;

        }

        public static bool fncSaveDC(string DispatchNo, string DispatchDate, string TruckNo, string Status, string BillTo, string DeliveryAt, string ReturnDate, string Department, string BillGSTIN,
            string DeliveryGSTIN, string Currency, string ElectronicReference, string RemarksRPT, string VendorNo, string DCDetails, string User,string DispatchBy)
        {

            bool bResult = false;
            try
            {
                // ReturnDate is optional: an empty or null value is bound unchanged, while any
                // other value goes through fncGetDateFormat, which DispatchDate always goes
                // through.
                if (ReturnDate!="" && ReturnDate!=null)
                {
                    ReturnDate = DataAccess.BAL.clsCommon.fncGetDateFormat(ReturnDate);
                }
                // ExecuteQueryList takes a list, so the single procedure call is wrapped in a
                // one-item list.
                List<DataAccess.BAL.clsTransactionInfo> myTransDetails = new List<DataAccess.BAL.clsTransactionInfo>();
                DataAccess.BAL.clsTransactionInfo transMaster = new DataAccess.BAL.clsTransactionInfo();
                transMaster.sSpName = "USP_SaveDC";
                // Argument and parameter names differ in one place, where Department is bound as
                // @RequestedDepartment; DCDetails travels as one string parameter.
                SqlParameter[] spMaster ={ new SqlParameter("@DispatchNo", DispatchNo),new SqlParameter("@DispatchDate", DataAccess.BAL.clsCommon.fncGetDateFormat(DispatchDate)),
                     new SqlParameter("@DispatchBy", DispatchBy),
                    new SqlParameter("@TruckNo", TruckNo),new SqlParameter("@Status", Status),new SqlParameter("@BillTo", BillTo),new SqlParameter("@DeliveryAt", DeliveryAt),new SqlParameter("@ReturnDate", ReturnDate),
                    new SqlParameter("@RequestedDepartment", Department),new SqlParameter("@BillGSTIN", BillGSTIN),new SqlParameter("@DeliveryGSTIN", DeliveryGSTIN),new SqlParameter("@Currency", Currency),
                    new SqlParameter("@ElectronicReference", ElectronicReference),new SqlParameter("@RemarksRPT", RemarksRPT),new SqlParameter("@VendorNo", VendorNo),new SqlParameter("@DCDetails", DCDetails),
                    new SqlParameter("@User", User)};
                transMaster.spValues = spMaster;
                myTransDetails.Add(transMaster);

                // The returned flag comes straight from ExecuteQueryList; this method adds no
                // check of its own and returns false only if that call does.
                bResult = DataAccess.DAL.clsDAL.ExecuteQueryList(myTransDetails);
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
            }

            return bResult;
        }

        #endregion

        #region DC Approval
        public static DataTable fncSearchDispatchNoForDCApproval(string sMode, string sData)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode),new SqlParameter("@DispatchNo", sData)};
                dtResult = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(spValues, "USP_GetDataforDC");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dtResult;

        }

        /// <summary>
        /// Returns a DataSet for one dispatch number, unlike the search methods in this class,
        /// which each return a single DataTable.
        /// </summary>
        public static DataSet fncGetDetailsForDCApproval(string sMode, string DispatchNo)
        {
            DataSet dsResult = new DataSet();
            try
            {
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode), new SqlParameter("@DispatchNo", DispatchNo) };
                dsResult = DataAccess.DAL.clsDAL.GetDataFromDataSetWithSqlAdapter(spValues, "USP_GetDataforDC");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dsResult;

        }

        public static bool fncSaveDCApproval(string sMode, string DispatchNo, string Status)
        {
            bool bResult = false;
            try
            {

                List<DataAccess.BAL.clsTransactionInfo> myTransDetails = new List<DataAccess.BAL.clsTransactionInfo>();
                DataAccess.BAL.clsTransactionInfo transMaster = new DataAccess.BAL.clsTransactionInfo();
                transMaster.sSpName = "USP_GetDataforDC";
                SqlParameter[] spMaster = {  new SqlParameter("@Mode", sMode), new SqlParameter("@DispatchNo", DispatchNo),new SqlParameter("@Status", Status)};
                transMaster.spValues = spMaster;
                myTransDetails.Add(transMaster);
                bResult = DataAccess.DAL.clsDAL.ExecuteQueryList(myTransDetails);
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
            }

            return bResult;
        }


        #endregion

        #region DC Print
        /// <summary>
        /// Takes the same parameters as fncSearchDispatchNoForDCApproval and calls the same
        /// procedure, so only the mode the caller passes separates the two.
        /// </summary>
        public static DataTable fncSearchDispatchNoForDCPrint(string sMode, string sData)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode), new SqlParameter("@DispatchNo", sData) };
                dtResult = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(spValues, "USP_GetDataforDC");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dtResult;

        }

        /// <summary>
        /// Same call as fncGetDetailsForDCApproval; the caller's mode is the only difference
        /// between them.
        /// </summary>
        public static DataSet fncGetDetailsForDCPrint(string sMode, string DispatchNo)
        {
            DataSet dsResult = new DataSet();
            try
            {
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode), new SqlParameter("@DispatchNo", DispatchNo) };
                dsResult = DataAccess.DAL.clsDAL.GetDataFromDataSetWithSqlAdapter(spValues, "USP_GetDataforDC");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dsResult;

        }

        public static bool fncSaveDCPrint(string sMode, string DispatchNo)
        {
            bool bResult = false;
            try
            {

                List<DataAccess.BAL.clsTransactionInfo> myTransDetails = new List<DataAccess.BAL.clsTransactionInfo>();
                DataAccess.BAL.clsTransactionInfo transMaster = new DataAccess.BAL.clsTransactionInfo();
                transMaster.sSpName = "USP_GetDataforDC";
                SqlParameter[] spMaster = { new SqlParameter("@Mode", sMode), new SqlParameter("@DispatchNo", DispatchNo)};
                transMaster.spValues = spMaster;
                myTransDetails.Add(transMaster);
                bResult = DataAccess.DAL.clsDAL.ExecuteQueryList(myTransDetails);
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
            }

            return bResult;
        }

        #endregion

        #region DC Return
        public static DataTable fncSearchAssetCodeForDCEntry(string sMode, string sData)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode), new SqlParameter("@AssetCode", sData) };
                dtResult = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(spValues, "USP_GetDataforDC");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dtResult;

        }

        public static DataTable fncSearchAssetNameForDCEntry(string sMode, string sData)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode), new SqlParameter("@AssetName", sData) };
                dtResult = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(spValues, "USP_GetDataforDC");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dtResult;

        }

        public static DataTable fncSearchDispatchNoForDCReturn(string sMode, string sData)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode), new SqlParameter("@DispatchNo", sData) };
                dtResult = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(spValues, "USP_GetDataforDC");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dtResult;

        }

        /// <summary>
        /// Sends the same two parameters as fncSearchDispatchNoForDCReturn to the same procedure,
        /// so the mode passed in is all that sets their results apart.
        /// </summary>
        public static DataTable fncGetDCDetailsforDCReturn(string sMode, string sData)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode), new SqlParameter("@DispatchNo", sData) };
                dtResult = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(spValues, "USP_GetDataforDC");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dtResult;

        }

        /// <summary>
        /// Writes one return line through USP_SaveDCReturn; ReturnQty is bound as a string, so it
        /// reaches the database as text, with no parsing here.
        /// </summary>
        public static bool fncSaveDCReturnDetails(string DispatchNo, string PartNo, string ReturnQty)
        {
            bool bResult = false;
            try
            {

                List<DataAccess.BAL.clsTransactionInfo> myTransDetails = new List<DataAccess.BAL.clsTransactionInfo>();
                DataAccess.BAL.clsTransactionInfo transMaster = new DataAccess.BAL.clsTransactionInfo();
                transMaster.sSpName = "USP_SaveDCReturn";
                SqlParameter[] spMaster = { new SqlParameter("@DispatchNo", DispatchNo), new SqlParameter("@PartNo", PartNo), new SqlParameter("@ReturnQty", ReturnQty) };
                transMaster.spValues = spMaster;
                myTransDetails.Add(transMaster);
                bResult = DataAccess.DAL.clsDAL.ExecuteQueryList(myTransDetails);
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
            }

            return bResult;
        }

        #endregion

        #region DC Report
        public static DataTable fncLoadDataforDCReport(string sMode)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode) };
                dtResult = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(spValues, "USP_GetDataForDCReport");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dtResult;

        }

        /// <summary>
        /// FromDate and ToDate always go through fncGetDateFormat, with no empty check like the one
        /// ReturnDate gets in fncSaveDC, so the outcome for an empty bound depends on that
        /// formatter.
        /// </summary>
        public static DataTable fncLoadDCReport(string sMode,string DispatchNo,string DCType,string AssetCode,string FromDate,string ToDate)
        {
            DataTable dtResult = new DataTable();
            try
            {
                // DispatchNo, DCType and AssetCode are bound exactly as given, including empty
                // strings, so any filtering on blanks happens in the procedure.
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode), new SqlParameter("@DispatchNo", DispatchNo) ,
                new SqlParameter("@DCType", DCType),new SqlParameter("@AssetCode", AssetCode),
                new SqlParameter("@FromDate", DataAccess.BAL.clsCommon.fncGetDateFormat(FromDate)),
                new SqlParameter("@ToDate", DataAccess.BAL.clsCommon.fncGetDateFormat(ToDate))
                };
                dtResult = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(spValues, "USP_GetDataForDCReport");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dtResult;

        }

        public static DataTable fncSearchDispatchNoForDCReport(string sMode, string sData)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode), new SqlParameter("@DispatchNo", sData) };
                dtResult = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(spValues, "USP_GetDataForDCReport");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dtResult;
        }

        public static DataTable fncSearchAssetForDCReport(string sMode, string sData)
        {
            DataTable dtResult = new DataTable();
            try
            {
                SqlParameter[] spValues = { new SqlParameter("@Mode", sMode), new SqlParameter("@AssetCode", sData) };
                dtResult = DataAccess.DAL.clsDAL.GetDataFromDataTableWithSqlAdapter(spValues, "USP_GetDataForDCReport");
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
            return dtResult;
        }
        #endregion
        #region DataCopy

        public static bool fncSaveDC(string DispatchNo, string DispatchDate, string TruckNo, string Status, string BillTo, string DeliveryAt, string ReturnDate, string Department, string BillGSTIN,
          string DeliveryGSTIN, string Currency, string ElectronicReference, string RemarksRPT, string VendorNo, string DCDetails, string User, string DispatchBy, string File)
        {

            bool bResult = false;
            try
            {
                if (ReturnDate!="" && ReturnDate!=null)
                {
                    ReturnDate = DataAccess.BAL.clsCommon.fncGetDateFormat(ReturnDate);
                }
                List<DataAccess.BAL.clsTransactionInfo> myTransDetails = new List<DataAccess.BAL.clsTransactionInfo>();
                DataAccess.BAL.clsTransactionInfo transMaster = new DataAccess.BAL.clsTransactionInfo();
                transMaster.sSpName = "USP_SaveDC";
                SqlParameter[] spMaster ={ new SqlParameter("@DispatchNo", DispatchNo),new SqlParameter("@DispatchDate", DataAccess.BAL.clsCommon.fncGetDateFormat(DispatchDate)),
                     new SqlParameter("@DispatchBy", DispatchBy),
                    new SqlParameter("@TruckNo", TruckNo),new SqlParameter("@Status", Status),new SqlParameter("@BillTo", BillTo),new SqlParameter("@DeliveryAt", DeliveryAt),new SqlParameter("@ReturnDate", ReturnDate),
                    new SqlParameter("@RequestedDepartment", Department),new SqlParameter("@BillGSTIN", BillGSTIN),new SqlParameter("@DeliveryGSTIN", DeliveryGSTIN),new SqlParameter("@Currency", Currency),
                    new SqlParameter("@ElectronicReference", ElectronicReference),new SqlParameter("@RemarksRPT", RemarksRPT),new SqlParameter("@VendorNo", VendorNo),new SqlParameter("@DCDetails", DCDetails),
                    new SqlParameter("@User", User),new SqlParameter("@FileContent", File)
                    };
                transMaster.spValues = spMaster;
                myTransDetails.Add(transMaster);

                bResult = DataAccess.DAL.clsDAL.ExecuteQueryList(myTransDetails);
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
            }

            return bResult;
        }

        public static bool fncSaveDCReturnDetails(string DispatchNo, string PartNo, string ReturnQty,string File)
        {
            bool bResult = false;
            try
            {

                List<DataAccess.BAL.clsTransactionInfo> myTransDetails = new List<DataAccess.BAL.clsTransactionInfo>();
                DataAccess.BAL.clsTransactionInfo transMaster = new DataAccess.BAL.clsTransactionInfo();
                transMaster.sSpName = "USP_SaveDCReturn";
                SqlParameter[] spMaster = { new SqlParameter("@DispatchNo", DispatchNo), new SqlParameter("@PartNo", PartNo), new SqlParameter("@ReturnQty", ReturnQty),new SqlParameter("@FileContent", File) };
                transMaster.spValues = spMaster;
                myTransDetails.Add(transMaster);
                bResult = DataAccess.DAL.clsDAL.ExecuteQueryList(myTransDetails);
            }
            catch (Exception Ex)
            {

                throw Ex;
            }
            finally
            {
            }

            return bResult;
        }
        #endregion
    }
}
