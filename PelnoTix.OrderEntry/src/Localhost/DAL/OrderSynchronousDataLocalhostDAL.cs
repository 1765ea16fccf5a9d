/*
 * Applies synchronised changes to local SQLite tables, one statement for each row of an incoming
 * DataTable. Each method builds the table name from its argument and the column names from fixed
 * names looked up in the DataTable, binds row values as strings, queues each statement on a new
 * helper instance's Sqls list and runs the batch with one ExecuteNonQuery call. Update methods set
 * one value column matched on one or two key columns, and the delete method removes rows matched
 * on two keys.
 */
using System.Data;
using System.Data.SQLite;
using PelnoTix.MODEL;
using TALVENO.Localhost.DAL;

namespace PelnoTix.Localhost.DAL
{
    public class OrderSynchronousDataLocalhostDAL : TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL
    {
        /// <summary>
        /// 更新客户类型
        /// </summary>
        public void UpdateCustomerLevelWFPUSER_c1103(string tablename, DataTable mytb1)
        {
            // Statements are queued on a new helper object rather than on this instance, and are
            // run only by the ExecuteNonQuery call after the loop.
            TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL myACT = new TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL();

            string mystrSQL = "";
            SQLiteParameter[] parameters;
            // For a row with TC0186 "V1" and EC0151 "C001", the loop queues "update <tablename>
            // set TC0186=@value where EC0151=@key" with @value "V1" and @key "C001".
            for (int i = 0; i < mytb1.Rows.Count; i++)
            {
                mystrSQL = " update {0} set {1}=@value where {2}=@key ";
                // Columns["TC0186"] returns null when the table lacks that column, so reading
                // ColumnName then throws; the input table must contain both TC0186 and EC0151.
                mystrSQL = string.Format(mystrSQL, tablename, mytb1.Columns["TC0186"].ColumnName, mytb1.Columns["EC0151"].ColumnName);
                // Values are bound through ToString(), so a DBNull cell becomes an empty string
                // rather than SQL NULL.
                parameters = new SQLiteParameter[] {
                    new SQLiteParameter("@value", mytb1.Rows[i]["TC0186"].ToString()),
                    new SQLiteParameter("@key", mytb1.Rows[i]["EC0151"].ToString()) };
                myACT.Sqls.Add(new SqlInfo(mystrSQL, parameters));
                mystrSQL = "";
            }

            // Runs the queued statements; it is called even when the input table has no rows and
            // nothing was queued.
            myACT.ExecuteNonQuery();
        }

        /// <summary>
        /// 更新会员余额
        /// </summary>
        public void UpdateCustomerBalanceWFPUSER_c1103(string tablename, DataTable mytb1)
        {
            // Same per-row pattern as the customer-level update, but sets AM0002 matched on
            // EC0151; the input table must have both columns.
            TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL myACT = new TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL();

            string mystrSQL = "";
            SQLiteParameter[] parameters;
            for (int i = 0; i < mytb1.Rows.Count; i++)
            {
                mystrSQL = " update {0} set {1}=@value where {2}=@key ";
                mystrSQL = string.Format(mystrSQL, tablename, mytb1.Columns["AM0002"].ColumnName, mytb1.Columns["EC0151"].ColumnName);
                parameters = new SQLiteParameter[] {
                    new SQLiteParameter("@value", mytb1.Rows[i]["AM0002"].ToString()),
                    new SQLiteParameter("@key", mytb1.Rows[i]["EC0151"].ToString()) };
                myACT.Sqls.Add(new SqlInfo(mystrSQL, parameters));
                mystrSQL = "";
            }

            myACT.ExecuteNonQuery();

        }

        /// <summary>
        /// 更新等级价格
        /// </summary>
        public void UpdateCustomerLevelPriceWFPUSER_T0314(string tablename, DataTable mytb1)
        {
            // Sets TM0044 only where both TC0013 and TC0186 match the row, so each row updates its
            // pair of key values.
            TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL myACT = new TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL();

            string mystrSQL = "";
            SQLiteParameter[] parameters;
            for (int i = 0; i < mytb1.Rows.Count; i++)
            {
                mystrSQL = " update {0} set {1}=@value where {2}=@key1 AND {3}=@key2 ";
                mystrSQL = string.Format(mystrSQL, tablename, mytb1.Columns["TM0044"].ColumnName, mytb1.Columns["TC0013"].ColumnName,
                    mytb1.Columns["TC0186"].ColumnName);
                parameters = new SQLiteParameter[] {
                    new SQLiteParameter("@value", mytb1.Rows[i]["TM0044"].ToString()),
                    new SQLiteParameter("@key1", mytb1.Rows[i]["TC0013"].ToString()),
                    new SQLiteParameter("@key2", mytb1.Rows[i]["TC0186"].ToString()) };
                myACT.Sqls.Add(new SqlInfo(mystrSQL, parameters));
                mystrSQL = "";
            }

            myACT.ExecuteNonQuery();
        }

        /// <summary>
        /// 更新产品价格
        /// </summary>
        public void UpdateProductPriceWFPUSER_T0304(string tablename, DataTable mytb1)
        {
            // Sets AM0010 where AC0016 and TC0013 both match the row; the input table must contain
            // all three columns.
            TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL myACT = new TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL();

            string mystrSQL = "";
            SQLiteParameter[] parameters;
            for (int i = 0; i < mytb1.Rows.Count; i++)
            {
                mystrSQL = " update {0} set {1}=@value where {2}=@key1 AND {3}=@key2 ";
                mystrSQL = string.Format(mystrSQL, tablename, mytb1.Columns["AM0010"].ColumnName, mytb1.Columns["AC0016"].ColumnName,
                    mytb1.Columns["TC0013"].ColumnName);
                parameters = new SQLiteParameter[] {
                    new SQLiteParameter("@value", mytb1.Rows[i]["AM0010"].ToString()),
                    new SQLiteParameter("@key1", mytb1.Rows[i]["AC0016"].ToString()),
                    new SQLiteParameter("@key2", mytb1.Rows[i]["TC0013"].ToString()) };
                myACT.Sqls.Add(new SqlInfo(mystrSQL, parameters));
                mystrSQL = "";
            }

            myACT.ExecuteNonQuery();
        }

        /// <summary>
        /// 删除WFPUSER_T0310表数据
        /// </summary>
        public void DeleteRowsWFPUSER_T0310(string tablename, DataTable mytb1)
        {
            // Deletes each target row whose AC0016 and TC0013 both equal the input row's values;
            // an input row with no match deletes nothing.
            TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL myACT = new TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL();

            string mystrSQL = "";
            SQLiteParameter[] parameters;
            for (int i = 0; i < mytb1.Rows.Count; i++)
            {
                mystrSQL = " delete from {0} where {1}=@key1 AND {2}=@key2";
                mystrSQL = string.Format(mystrSQL, tablename, mytb1.Columns["AC0016"].ColumnName, mytb1.Columns["TC0013"].ColumnName);
                parameters = new SQLiteParameter[] {
                    new SQLiteParameter("@key1", mytb1.Rows[i]["AC0016"].ToString()),
                    new SQLiteParameter("@key2", mytb1.Rows[i]["TC0013"].ToString()) };
                myACT.Sqls.Add(new SqlInfo(mystrSQL, parameters));
                mystrSQL = "";
            }

            myACT.ExecuteNonQuery();
        }

        /// <summary>
        /// 更新WFPUSER_T0310表数量
        /// </summary>
        public void UpdateWFPUSER_T0310(string tablename, DataTable mytb1)
        {
            // Sets TN0014 where TC0013 and AC0016 both match, in the same queued-then-executed way
            // as the other updates.
            TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL myACT = new TALVENO.Localhost.DAL.SQLiteDBHelpLocalhostDAL();

            string mystrSQL = "";
            SQLiteParameter[] parameters;
            for (int i = 0; i < mytb1.Rows.Count; i++)
            {
                mystrSQL = " update {0} set {1}=@value where {2}=@key1 AND {3}=@key2";
                mystrSQL = string.Format(mystrSQL, tablename, mytb1.Columns["TN0014"].ColumnName, mytb1.Columns["TC0013"].ColumnName,
                    mytb1.Columns["AC0016"].ColumnName);
                parameters = new SQLiteParameter[] {
                    new SQLiteParameter("@value", mytb1.Rows[i]["TN0014"].ToString()),
                    new SQLiteParameter("@key1", mytb1.Rows[i]["TC0013"].ToString()),
                    new SQLiteParameter("@key2", mytb1.Rows[i]["AC0016"].ToString()) };
                myACT.Sqls.Add(new SqlInfo(mystrSQL, parameters));
                mystrSQL = "";
            }

            myACT.ExecuteNonQuery();
        }

    }
}
