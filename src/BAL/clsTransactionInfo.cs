using System.Data.SqlClient;

namespace DataAccess.BAL
{
    /// <summary>One stored procedure call of a list that clsDAL.ExecuteQueryList runs in one transaction.</summary>
    public class clsTransactionInfo
    {
        public string sSpName;
        public SqlParameter[] spValues;
    }
}
