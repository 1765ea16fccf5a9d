using System;
using System.Data;
using WFPPublic;
using WFPPublic.BytesQuery;
using Xunit;

namespace WFPPublic.Tests
{
    public class CodecTests
    {
        private static DataSet sampleDataSet()
        {
            DataSet ds = new DataSet("reply");
            DataTable t = ds.Tables.Add("Table");
            t.Columns.Add("objname", typeof(string));
            t.Columns.Add("qty", typeof(int));
            t.Columns.Add("price", typeof(decimal));
            t.Columns.Add("created", typeof(DateTime));
            t.Columns.Add("ok", typeof(bool));
            t.Rows.Add("订单A", 3, 12.50m, new DateTime(2024, 5, 6, 7, 8, 9), true);
            t.Rows.Add(null, DBNull.Value, -0.01m, DBNull.Value, false);
            ds.Tables.Add("Empty").Columns.Add("errmsg", typeof(string));
            return ds;
        }

        private static void assertSame(DataSet expected, DataSet actual)
        {
            Assert.Equal(expected.Tables.Count, actual.Tables.Count);
            for (int t = 0; t < expected.Tables.Count; t++)
            {
                DataTable e = expected.Tables[t], a = actual.Tables[t];
                Assert.Equal(e.TableName, a.TableName);
                Assert.Equal(e.Columns.Count, a.Columns.Count);
                for (int c = 0; c < e.Columns.Count; c++)
                {
                    Assert.Equal(e.Columns[c].ColumnName, a.Columns[c].ColumnName);
                    Assert.Equal(e.Columns[c].DataType, a.Columns[c].DataType);
                }
                Assert.Equal(e.Rows.Count, a.Rows.Count);
                for (int r = 0; r < e.Rows.Count; r++)
                {
                    Assert.Equal(e.Rows[r].ItemArray, a.Rows[r].ItemArray);
                }
            }
        }

        [Fact]
        public void RequestSurvivesToBytesAndLoadFromBytes()
        {
            ParaList list = new ParaList();
            list.AddParameter("WFPUSER", "张三");
            list.AddParameter("TaskID", 258);
            list.AddParameter("Amount", 1234.56m);
            list.AddParameter("Day", new DateTime(2024, 1, 2));
            list.AddParameter("Flag", true);
            list.AddParameter("Empty", null);
            byte[] upload = BytesQuery.BytesQuery.QueryDataSet((byte)QueryType.NODataSet, sampleDataSet());
            ExeSQLSEArgs args = new ExeSQLSEArgs(RunSqlType.Update, WorkType.FormWork, "WT_USR_T0001_01", 258, "demo", upload, list, "key1", "session");

            ExeSQLSEArgs read = new ExeSQLSEArgs();
            string err;
            Assert.True(read.LoadFromBytes(args.ToBytes(), out err), err);

            Assert.Equal(RunSqlType.Update, read.ExecuteType);
            Assert.Equal(WorkType.FormWork, read.WorkType);
            Assert.Equal("WT_USR_T0001_01", read.EObjname);
            Assert.Equal(258, read.TaskID);
            Assert.Equal("demo", read.EUserName);
            Assert.Equal("key1", read.EncryptKey1);
            Assert.Equal("session", read.EncryptKey2);
            Assert.Equal(args.Ticks, read.Ticks);
            Assert.Equal(6, read.Param.Count);
            Assert.Equal("张三", read.Param["wfpuser"].Value);
            Assert.Equal(258, read.Param["TaskID"].Value);
            Assert.Equal(1234.56m, read.Param["Amount"].Value);
            Assert.Equal(new DateTime(2024, 1, 2), read.Param["Day"].Value);
            Assert.Equal(true, read.Param["Flag"].Value);
            Assert.Null(read.Param["Empty"].Value);

            using (DataSetParse parse = new DataSetParse())
            {
                Assert.True(parse.Parse(read.UpdateBytes, true, ref err), err);
                assertSame(sampleDataSet(), parse.DataSet);
            }
        }

        [Fact]
        public void ReplySurvivesToBytesAndLoadFromBytes()
        {
            ExeSQLSEResult result = new ExeSQLSEResult(Record.Version, true, "完成",
                BytesQuery.BytesQuery.QueryDataSet((byte)QueryType.NODataSet, sampleDataSet()));
            result.Param.AddParameter("SYSRowsCount", 2L);

            ExeSQLSEResult read = new ExeSQLSEResult();
            string err;
            Assert.True(read.LoadFromBytes(result.ToBytes(), out err), err);
            Assert.True(read.Sucess);
            Assert.Equal("完成", read.InfoMessage);
            Assert.Equal(2L, read.Param["SYSRowsCount"].Value);
            DataSetParse parse = new DataSetParse();
            Assert.True(parse.Parse(read.ResultArray, true, ref err), err);
            assertSame(sampleDataSet(), parse.DataSet);
        }

        [Fact]
        public void ReplyFromNewerVersionOrDamagedBytesIsRejected()
        {
            ExeSQLSEResult newer = new ExeSQLSEResult((byte)(Record.Version + 1), false, "x", null);
            string err;
            Assert.False(new ExeSQLSEResult().LoadFromBytes(newer.ToBytes(), out err));
            Assert.Equal("不支持此版本的数据！", err);

            byte[] bytes = new ExeSQLSEResult(Record.Version, false, "服务器出错", null).ToBytes();
            byte[] raw = Record.UnzipBytes(bytes, out err);
            Array.Resize(ref raw, raw.Length - 4);
            byte[] cut = Record.ZipBytes(raw);
            Assert.False(new ExeSQLSEResult().LoadFromBytes(cut, out err));
            Assert.False(new ExeSQLSEResult().LoadFromBytes(new byte[] { 1, 2, 3 }, out err));
        }

        [Fact]
        public void ParaListParsesWfpString()
        {
            ParaList list = new ParaList();
            list.Parse("'WFPUSER','demo'[##]N'name',N'订单'[##]'note','it''s'[##]'wfpuser','admin'[##]'empty',''[##]");
            Assert.Equal(4, list.Count);
            Assert.Equal("admin", list["WFPUSER"].Value);
            Assert.Equal("订单", list["name"].Value);
            Assert.Equal("it''s", list["note"].Value);
            Assert.Equal("", list["empty"].Value);

            ParaList again = new ParaList();
            again.Parse(list.WFPString());
            Assert.Equal(list.WFPString(), again.WFPString());
        }

        [Fact]
        public void GetNumberGivesZeroForTwoLeadingMinusSigns()
        {
            Assert.Equal(0m, Utility.GetNumber("--12"));
        }

        [Fact]
        public void DataSetSurvivesDataCtrlZipAndUnzip()
        {
            DataSet ds = sampleDataSet();
            DataTable big = ds.Tables.Add("Big");
            big.Columns.Add("n", typeof(int));
            big.Columns.Add("text", typeof(string));
            for (int i = 0; i < 5000; i++)
            {
                big.Rows.Add(i, "行" + i);
            }
            DataSet back = DataCtrl.UnzipDataset(DataCtrl.ZipDataset(ds));
            assertSame(ds, back);
            Assert.Equal("reply", back.DataSetName);
        }
    }
}
