using System;

namespace DBAccess
{
    /// <summary>Writes a page's error to the error log table; never throws into the page.</summary>
    public class clsErrorLog
    {
        public static readonly clsErrorLog ErrIns = new clsErrorLog();

        public void WriteLog(string sFormName, string sMethodName, Exception ex)
        {
            try
            {
                BLL.Master.clsMasters.fncWriteErrorLog(sFormName, ex == null ? "" : ex.ToString(), sMethodName);
            }
            catch (Exception)
            {
            }
        }
    }
}
