using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DataAccess.BAL;
using MySqlConnector;
using Newtonsoft.Json;

namespace DataAccess.DAL
{
    /// <summary>
    /// Data access for the site. The database is MariaDB, reached through MySqlConnector; callers
    /// hand in the SqlParameter lists they build for SQL Server, and each stored procedure call is
    /// made from the parameters the procedure declares, matched by name without '@' and ignoring
    /// case. A declared parameter that the caller leaves out goes as NULL, and a DataTable value
    /// goes as JSON for the procedure to read with JSON_TABLE.
    /// </summary>
    public class clsDAL
    {
        static readonly ConcurrentDictionary<string, string[]> ProcedureParameters = new ConcurrentDictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);

        static string ConnectionString
        {
            get { return ConfigurationManager.AppSettings["ConnectionStringServer"]; }
        }

        static MySqlConnection OpenConnection()
        {
            MySqlConnection con = new MySqlConnection(ConnectionString);
            con.Open();
            return con;
        }

        static string[] GetProcedureParameters(MySqlConnection con, MySqlTransaction tran, string sSpName)
        {
            return ProcedureParameters.GetOrAdd(sSpName, name =>
            {
                List<string> lst = new List<string>();
                using (MySqlCommand cmd = new MySqlCommand("SELECT PARAMETER_NAME FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() AND SPECIFIC_NAME = @name AND ROUTINE_TYPE = 'PROCEDURE' ORDER BY ORDINAL_POSITION", con, tran))
                {
                    cmd.Parameters.AddWithValue("@name", name);
                    using (MySqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            lst.Add(dr.GetString(0));
                        }
                    }
                }
                return lst.ToArray();
            });
        }

        static object ToDbValue(object value)
        {
            if (value == null)
            {
                return DBNull.Value;
            }
            if (value is DataTable)
            {
                return JsonConvert.SerializeObject(value);
            }
            return value;
        }

        static MySqlCommand BuildProcedureCommand(MySqlConnection con, MySqlTransaction tran, string sSpName, SqlParameter[] spValues)
        {
            string[] declared = GetProcedureParameters(con, tran, sSpName);
            MySqlCommand cmd = new MySqlCommand();
            cmd.Connection = con;
            cmd.Transaction = tran;
            cmd.CommandTimeout = 300;
            List<string> names = new List<string>();
            for (int i = 0; i < declared.Length; i++)
            {
                SqlParameter given = (spValues ?? new SqlParameter[0]).FirstOrDefault(p => p != null &&
                    string.Equals(p.ParameterName.TrimStart('@'), declared[i], StringComparison.OrdinalIgnoreCase));
                names.Add("@p" + i);
                cmd.Parameters.AddWithValue("@p" + i, given == null ? DBNull.Value : ToDbValue(given.Value));
            }
            cmd.CommandText = "CALL `" + sSpName + "`(" + string.Join(",", names) + ")";
            return cmd;
        }

        static DataSet Fill(MySqlCommand cmd)
        {
            DataSet ds = new DataSet();
            using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
            {
                da.Fill(ds);
            }
            return ds;
        }

        /// <summary>Runs one stored procedure and returns all of its result sets.</summary>
        public static DataSet GetDataFromDataSetWithSqlAdapter(SqlParameter[] spValues, string sSpName)
        {
            using (MySqlConnection con = OpenConnection())
            using (MySqlCommand cmd = BuildProcedureCommand(con, null, sSpName, spValues))
            {
                return Fill(cmd);
            }
        }

        /// <summary>Runs one stored procedure and returns its first result set.</summary>
        public static DataTable GetDataFromDataTableWithSqlAdapter(SqlParameter[] spValues, string sSpName)
        {
            DataSet ds = GetDataFromDataSetWithSqlAdapter(spValues, sSpName);
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        /// <summary>Runs the SQL text it is given and returns its first result set.</summary>
        public static DataTable GetDataFromDataTable(string sQuery)
        {
            using (MySqlConnection con = OpenConnection())
            using (MySqlCommand cmd = new MySqlCommand(sQuery, con))
            {
                DataSet ds = Fill(cmd);
                return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
            }
        }

        /// <summary>Runs the SQL text it is given; true once it has run.</summary>
        public static bool ExecuteQuery(string sQuery)
        {
            using (MySqlConnection con = OpenConnection())
            using (MySqlCommand cmd = new MySqlCommand(sQuery, con))
            {
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Runs every procedure call of the list in one transaction; true once it is committed.
        /// A failing call rolls the whole list back and its exception reaches the caller.
        /// </summary>
        public static bool ExecuteQueryList(List<clsTransactionInfo> lstTransaction)
        {
            using (MySqlConnection con = OpenConnection())
            using (MySqlTransaction tran = con.BeginTransaction())
            {
                foreach (clsTransactionInfo objTran in lstTransaction)
                {
                    using (MySqlCommand cmd = BuildProcedureCommand(con, tran, objTran.sSpName, objTran.spValues))
                    using (MySqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.NextResult()) { }
                    }
                }
                tran.Commit();
                return true;
            }
        }
    }
}
