using System.Data;
using System.IO;

namespace PelnoTix.Helper
{
    /// <summary>
    /// 上传失败时保存在本地的验货数据(Order、Product、BarCode 三表),重新上传订单窗体读取
    /// </summary>
    public class XmlDocHelper
    {
        /// <summary>
        /// 把一单的数据并入保存文件(同一订单编号先删后加)
        /// </summary>
        public static void SaveExamineGoodsCompletedData(string path, DataSet ds)
        {
            DataSet saved = ReadExamineGoodsCompletedData(path);
            string order = ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0]["订单编号"].ToString() : "";
            RemoveOrder(saved, order);
            if (ds.Tables.Count > 2) ds.Tables[2].TableName = "BarCode";
            saved.Merge(ds, false, MissingSchemaAction.Add);
            WriteExamineGoodsCompletedData(path, saved);
        }

        public static DataSet ReadExamineGoodsCompletedData(string path)
        {
            DataSet ds = new DataSet("ExamineGoodsCompleted");
            if (File.Exists(path))
            {
                ds.ReadXml(path, XmlReadMode.ReadSchema);
            }
            return ds;
        }

        /// <summary>
        /// 删除一单的数据(上传成功后)
        /// </summary>
        public static void RemoveOrder(DataSet ds, string order)
        {
            foreach (DataTable dt in ds.Tables)
            {
                if (!dt.Columns.Contains("订单编号")) continue;
                foreach (DataRow dr in dt.Select("订单编号='" + order.Replace("'", "''") + "'"))
                {
                    dt.Rows.Remove(dr);
                }
            }
        }

        public static void WriteExamineGoodsCompletedData(string path, DataSet ds)
        {
            ds.WriteXml(path, XmlWriteMode.WriteSchema);
        }
    }

    /// <summary>
    /// 数据表写成XML文件(含架构)
    /// </summary>
    public class DataToXml
    {
        public static void CDataToXmlFile(DataTable dt, string fileName)
        {
            dt.WriteXml(fileName, XmlWriteMode.WriteSchema);
        }
    }

    /// <summary>
    /// 读XML文件为数据集
    /// </summary>
    public class XmlToData
    {
        public static DataSet CXmlFileToDataSet(string fileName)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(fileName, XmlReadMode.ReadSchema);
            return ds;
        }
    }
}
