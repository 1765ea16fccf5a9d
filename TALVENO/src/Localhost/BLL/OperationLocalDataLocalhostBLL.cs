/*
 * Passes local-table operations on to one data-layer object, mostly unchanged. A few methods wrap
 * results in a new DataSet, pair a delete with an insert on the same rows, or fix the key column
 * to rowver.
 */
using System;
using System.Data;
using TALVENO.Localhost.DAL;

namespace TALVENO.Localhost.BLL
{
    public class OperationLocalDataLocalhostBLL
    {
        OperationLocalDataLocalhostDAL localorder = new OperationLocalDataLocalhostDAL();

        public void SetTable(string tablename, DataTable mytb1)
        {
            // The data layer's GetServerTableColumns result, not mytb1 itself, is what gets passed
            // on to SetTable.
            DataTable myTable = localorder.GetServerTableColumns(mytb1);
            localorder.SetTable(tablename, myTable);           
        }       
        public void DeleteTable(string tablename)
        {
            localorder.DropTable(tablename);
        }

        public DataSet GetRowver(string tablename)
        {
            DataTable mytb1 = localorder.GetRowver(tablename);
            DataSet ds = new DataSet();
            // A DataTable can belong to only one DataSet, so this Add throws if the returned table
            // is already in one.
            ds.Tables.Add(mytb1);
            return ds;
        }
        public DataSet GetMaxRowverDataSet(string tablename)
        {
            string rowver = GetMaxRowver(tablename);
            DataSet ds = new DataSet();
            DataTable mytb1 = new DataTable();
            mytb1.Columns.Add("rowver",typeof(string));
            // A null or empty max rowver leaves the one-column table with zero rows rather than
            // one blank row.
            if(!string.IsNullOrEmpty(rowver))
            mytb1.Rows.Add(new object[]{rowver});
            ds.Tables.Add(mytb1);
            return ds;
        }
        public string GetMaxRowver(string tablename)
        {           
            return localorder.GetMaxRowver(tablename);
        }

        public void SynchronousData(string tablename, DataTable mytb1,string key)
        {
            // The delete runs before the insert, with the same table and key.
            localorder.DeleteRow(tablename, mytb1,key);
            localorder.InsertRow(tablename, mytb1,key);
        }
        public void SynchronousDataAll(string tablename, DataTable mytb1, string key)
        {
            localorder.DeleteAllLocalDataByTableName(tablename);            
            localorder.InsertRow(tablename, mytb1, key);
        }
        public void UpdateDataSourceByObjid(string tablename, DataSet ds,string key)
        {
             // ds must hold at least two tables; the second supplies the rows, and the whole set
             // goes to DeleteRowByObjid last.
             localorder.DeleteRow(tablename, ds.Tables[1], key);
             localorder.InsertRow(tablename, ds.Tables[1], key);
             localorder.DeleteRowByObjid(tablename, ds,key);            
        }

        public void InsertRow(string tablename, DataTable mytb1)
        {
            localorder.InsertRow(tablename, mytb1,"rowver");
        }
        public void DeleteRow(string tablename, DataTable mytb1)
        {
            localorder.DeleteRow(tablename, mytb1,"rowver");
        }

        public bool DataIntegrity()
        {
            bool isEqual = false;
            DataTable mytb1 = localorder.DataIntegrity();
            if (mytb1.Rows.Count > 0)
            {
                // Returns true only when the first cell of the first row converts to 74; no rows
                // or any other value gives false.
                if (Convert.ToInt32(mytb1.Rows[0][0]) == 74)
                {
                    isEqual = true;
                }
            }
            return isEqual;
        }

        public void OptimizationDb(bool IsKhqx)
        {
            localorder.OptimizationDb(IsKhqx);
        }
    }
}
