/*
 * Runs SQL Server queries and returns the results as a DataSet whose filled table is named "ds".
 * GetDataByString runs caller-supplied text, a stored procedure, or a select of a whole table with
 * the given parameters. Query runs a fixed parameterised join filtered by warehouse and interface
 * names. Both open a connection per call, dispose of it through using, and rethrow SqlException as
 * a plain Exception that carries only its message.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;

namespace Middleware
{
    public class GetData
    {
       
        /// <summary>
        /// type decides how strComm is read: "store" treats it as a procedure name, "table" as a
        /// table name wrapped in SELECT * FROM, and any other value as a SQL statement. parms must
        /// not be null; the foreach would then throw an exception that is not a SqlException, and
        /// it passes through unchanged.
        /// </summary>
        public static DataSet GetDataByString(string strComm, string type, SqlParameter[] parms)
        {
            string connectionString = "server=dbhost.example\\SQLEXPRESS;database='test';Trusted_Connection=SSPI";
            DataSet dataSet = new DataSet();
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    //打开连接:
                    connection.Open();
                    SqlCommand commandObjMSG = new SqlCommand();

                    if (type == "store")
                        commandObjMSG.CommandType = CommandType.StoredProcedure;
                    else if (type == "table")
                    {
                        commandObjMSG.CommandType = CommandType.Text;
                        strComm = "SELECT * FROM " + strComm;
                    }
                    else
                        commandObjMSG.CommandType = CommandType.Text;

                    //添加参数:
                    foreach (SqlParameter parm in parms)
                    {
                        // A SqlParameter can belong to only one command's collection, so each call
                        // needs fresh parameter objects.
                        commandObjMSG.Parameters.Add(parm);    
                    }

                    commandObjMSG.CommandText = strComm;//语句
                    SqlDataAdapter adapter = new SqlDataAdapter();
                    adapter.SelectCommand = commandObjMSG;
                    commandObjMSG.Connection = connection;
                    adapter.Fill(dataSet, "ds");
                }
                catch (SqlException e)
                {
                    connection.Close();
                    throw new Exception(e.Message);
                }
                finally
                {
                    //关闭连接
                    connection.Close();
                }
                return dataSet;
            }
        }
        
        
        /// <summary>
        /// Joins WFPUSER_WareHouseXml to WFPCODE_STORETYPE on WareHouseID and keeps rows whose
        /// Objjc equals WareHouseName and whose InterFaceName equals InterfaceName, ordered by Sort
        /// ascending.
        /// </summary>
        public static DataSet Query(string WareHouseName, string InterfaceName)
        {
            string connectionString = "server=dbhost.example\\SQLEXPRESS;database='wfp';Trusted_Connection=SSPI";
            //连接时要用到的字符串
            string sql = "select * from wfp..WFPUSER_WareHouseXml a join " +
            "wfp..WFPCODE_STORETYPE b on b.Objname=a.WareHouseID where b.Objjc=@WareHouseName" +
            " and a.InterFaceName=@InterfaceName order by a.Sort asc";

            DataSet dataSet = new DataSet();
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                try
                {
                    //打开连接:
                    connection.Open();
                    SqlDataAdapter adapter = new SqlDataAdapter(sql, connection);
                    // A null argument is bound as an empty string, so it matches only empty values
                    // instead of leaving the parameter without a value.
                    adapter.SelectCommand.Parameters.AddWithValue("@WareHouseName", (object)WareHouseName ?? string.Empty);
                    adapter.SelectCommand.Parameters.AddWithValue("@InterfaceName", (object)InterfaceName ?? string.Empty);
                    adapter.Fill(dataSet, "ds");
                }
                catch (SqlException e)
                {
                    connection.Close();
                    throw new Exception(e.Message);
                }
                finally
                {
                    //关闭SqlConnection连接:
                    connection.Close();
                }
                return dataSet;
            }
        }
    }
}
