/*
 * Static helpers for the application's data layer and forms. They filter, compare and merge
 * DataTables and DataSets, and pack a DataSet into gzip-compressed BinaryFormatter bytes through
 * DataSetSurrogate and back. They also build and fill SQL text, parse loosely formatted numbers,
 * shift ASCII text into another character range and back, cut text out of HTML, spell amounts as
 * Chinese uppercase money and score passwords. The call chains are ZipDataset to ZipByte,
 * UnzipDataset to UnzipByte, DataSetMerge to DataTableCompare and DataTableMerge, ConvertSum down
 * through ConvertData to ConvertChinese, and GetPasswordLevel to GetPasswordScore. ZipDataset,
 * DataSetMerge, DataTableMerge and getColumnCode change the objects passed in. The only shared
 * state is the lock used by DataTableCreatedb.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Management;
using System.Runtime.Serialization.Formatters.Binary;

namespace WFPPublic
{
    public static class DataCtrl
    {
        /// <summary>
        /// Held by DataTableCreatedb so that only one thread at a time runs DataTableCreatedbSub;
        /// with its sleep, this spaces out the timestamps that make up the generated table names.
        /// </summary>
        private static readonly object lockCreatedb = new object();

        /// <summary>
        /// Returns a new table with dt's schema holding copies of the rows that match condition, a
        /// DataTable.Select filter expression; if no row matches, the result is empty but still has
        /// all the columns.
        /// </summary>
        public static DataTable DataRowToDataTable(DataTable dt, string condition)
        {
            DataTable ResultDataTable = new DataTable();
            // Clone copies columns and constraints but no rows, so each imported row lands in the
            // same columns it came from.
            ResultDataTable = dt.Clone();
            DataRow[] mydr = dt.Select(condition);
            for (int i = 0; i < mydr.Length; i++)
                ResultDataTable.ImportRow(mydr[i]);
            return ResultDataTable;
        }

        /// <summary>
        /// Sets the caller's DataSet to binary remoting format, wraps it in a DataSetSurrogate,
        /// serializes that with BinaryFormatter and gzips the bytes through ZipByte; UnzipDataset
        /// reverses every step.
        /// </summary>
        public static byte[] ZipDataset(DataSet ds)
        {
            ds.RemotingFormat = SerializationFormat.Binary;
            DataSetSurrogate s1 = new DataSetSurrogate(ds);

            System.IO.MemoryStream mss = new System.IO.MemoryStream();
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(mss, s1);
            byte[] byResult = mss.ToArray();
            mss.Close();
            return ZipByte(byResult);
        }

        public static byte[] ZipByte(byte[] Mydata)
        {
            System.IO.MemoryStream MS = new System.IO.MemoryStream();
            // The last argument (true) keeps MS open after Zip is closed, so MS can still be used
            // below.
            System.IO.Compression.GZipStream Zip = new System.IO.Compression.GZipStream(MS, System.IO.Compression.CompressionMode.Compress, true);
            Zip.Write(Mydata, 0, Mydata.Length);
            // Closing the gzip stream writes its final block and trailer; reading MS before this
            // would return an incomplete archive.
            Zip.Close();
            MS.Position = 0;
            return MS.ToArray();
        }

        /// <summary>
        /// Null input gives null; otherwise the bytes are inflated by UnzipByte and must
        /// deserialize to a DataSetSurrogate, or the cast throws InvalidCastException.
        /// </summary>
        public static DataSet UnzipDataset(byte[] bytedata)
        {
            if (bytedata != null)
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream(UnzipByte(bytedata));
                ms.Position = 0;
                BinaryFormatter bf = new BinaryFormatter();
                object obj = bf.Deserialize(ms);
                DataSetSurrogate retobj = (DataSetSurrogate)obj;
                return retobj.ConvertToDataSet();
            }
            else
                return null;
        }

        /// <summary>
        /// Needs at least 4 bytes; fewer, or null, returns null. The output buffer is sized from
        /// the last 4 bytes of the gzip data, where the gzip format stores the uncompressed length.
        /// For example, a 1000-byte payload ends in E8 03 00 00, read as 1000 by BitConverter on a
        /// little-endian machine.
        /// </summary>
        public static byte[] UnzipByte(byte[] bytedata)
        {
            if (bytedata != null && bytedata.Length >= 4)
            {
                System.IO.MemoryStream MS = new System.IO.MemoryStream(bytedata);
                System.IO.Compression.GZipStream Zip = new System.IO.Compression.GZipStream(MS, System.IO.Compression.CompressionMode.Decompress);
                // The gzip stream has not read anything yet, so MS can be moved to the trailer and
                // back; it must be back at 0 before Zip.Read so that decompression starts at the
                // gzip header.
                MS.Position = 0;
                byte[] sizeBytes = new byte[4];
                MS.Position = MS.Length - 4;
                MS.Read(sizeBytes, 0, 4);
                MS.Position = 0;
                int size = BitConverter.ToInt32(sizeBytes, 0);
                byte[] result = new byte[size];
                Zip.Read(result, 0, result.Length);
                Zip.Close();
                return result;
            }
            else
                return null;
        }
        
        public static string DelFileNameStr(string replacestr)
        {
            char[] invalidPathChars = System.IO.Path.GetInvalidFileNameChars();
            foreach (char ic in invalidPathChars)
                replacestr = replacestr.Replace(ic.ToString(), "");
            replacestr = Microsoft.VisualBasic.Strings.Replace(replacestr, "http", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
            replacestr = Microsoft.VisualBasic.Strings.Replace(replacestr, "wfpws_datasource.asmx", "", 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
            return replacestr;
        }

        /// <summary>
        /// Fills buffer from the start in reads of at most 100 bytes. It stops when Read returns 0,
        /// which happens at end of stream or once the buffer is full, because the requested count
        /// is then 0. For example, a 250-byte buffer on a 300-byte stream reads 100, 100 and 50
        /// bytes and leaves 50 bytes in the stream; the caller must size the buffer.
        /// </summary>
        public static void ReadAllBytesFromStream(Stream stream,byte[] buffer)
        {
            // Use this method is used to read all bytes from a stream.
            int offset = 0;
            int totalCount = 0;
            while (true)
            {
                int bytesRead = stream.Read(buffer, offset, Math.Min(100, buffer.Length - offset));
                if (bytesRead <= 0)
                {
                    break;
                }
                offset += bytesRead;
                totalCount += bytesRead;
            }
        }

        /// <summary>
        /// True only when both collections have the same count and the same column names in the
        /// same positions, compared case-sensitively; data types are ignored, unlike
        /// DataTableCompare.
        /// </summary>
        public static bool DataColumnEquals(DataColumnCollection cola, DataColumnCollection colb)
        {
            if (cola.Count == colb.Count)
            {
                for (int i = 0; i < cola.Count; i++)
                {
                    if (cola[i].ColumnName != colb[i].ColumnName)
                        return false;
                }
                return true;
            }
            else
                return false;
        }
        
        //================================================
        // 合并两个DSS
        // 相同的表，合并其下的记录
        // 不相同的表，增加表
        //================================================

        public static DataSet DataSetMerge(DataSet myds1, DataSet myds2)
        {
            // If both sets are null the result is null, because the next check returns myds1; an
            // empty set defers to the other one.
            if ((myds1 == null) && (myds2 != null))
                return myds2;
            if (myds2 == null)
                return myds1;
            if (myds2.Tables.Count == 0)
                return myds1;
            if (myds1.Tables.Count == 0)
                return myds2;
            int id;
            // Renames every table of myds1 (the caller's set) to Default0, Default1 and so on.
            // Tables are added below as "Default" plus the current count, which cannot clash with
            // these names; matching ignores table names, so renaming does not affect it.
            for (int i = 0; i < myds1.Tables.Count; i++)
            {
                myds1.Tables[i].TableName = "Default" + i.ToString();
            }
            // Each table of myds2 merges its rows into the first myds1 table with a compatible
            // schema, or is added as a new table. For example, with myds1 = {T(a int)} and myds2 =
            // {X(a int), Y(b string)}, X's rows go into Default0 and Y is added as Default1.
            // Tables added here are matched by later myds2 tables, because the inner loop rereads
            // the count.
            for (int i = 0; i < myds2.Tables.Count; i++)
            {
                id = 0;
                for (int j = 0; j < myds1.Tables.Count; j++)
                {
                    if (DataTableCompare(myds1.Tables[j], myds2.Tables[i]) == true)
                    {
                        DataTableMerge(myds1.Tables[j], myds2.Tables[i]);
                        id = 1;
                        break;
                    }
                }
                if (id == 0)
                {
                    // A table can belong to only one DataSet, so a copy is added and myds2 is left
                    // as it was.
                    DataTable mytemp1 =myds2.Tables[i].Copy();
                    mytemp1.TableName = "Default" + myds1.Tables.Count.ToString();
                    myds1.Tables.Add(mytemp1);   
                }
            }
            return myds1;
        }

        //================================================
        // 合并两个DT
        //================================================

        public static DataTable DataTableMerge(DataTable mydt1, DataTable mydt2)
        {
            // With mydt1 null, returns a copy of mydt2 (or null if both are null). Otherwise each
            // row of mydt2 is appended to mydt1 with its values and RowState, and mydt1 itself is
            // returned.
            if ((mydt1 == null) && (mydt2 != null))
                return mydt2.Copy();
            if (mydt2 == null)
                return mydt1;
            if (mydt2.Rows.Count > 0)
            {
                for (int i = 0; i < mydt2.Rows.Count; i++)
                {
                    mydt1.ImportRow(mydt2.Rows[i]);
                }
            }
            return mydt1;
        }
        
        //================================================
        // 判别两个DT是否相同
        //================================================
        public static bool DataTableCompare(DataTable mydt1, DataTable mydt2)
        {
            // Two tables match when they have the same number of columns and each column of mydt1
            // exists in mydt2 by name with exactly the same DataType. Column order and table names
            // do not matter, so (id int, name string) matches (name string, id int).
            if (mydt1.Columns.Count != mydt2.Columns.Count)
                return false;
            for (int i = 0; i < mydt1.Columns.Count; i ++)
            {
                if (mydt2.Columns.Contains(mydt1.Columns[i].ColumnName) == false)
                    return false;
                if (mydt1.Columns[i].DataType != mydt2.Columns[mydt1.Columns[i].ColumnName].DataType)
                    return false;
            }
            return true;
        }
        
        /// <summary>
        /// DBSwitch holds "[##]"-separated pairs such as "'db1','db2'[##]'x','y'". Each part loses
        /// its first and last character before the first part is replaced by the second throughout
        /// the string, so "db1" becomes "db2" and then "x" becomes "y". Both strings are
        /// lower-cased first, so the result is lower-case whenever DBSwitch is not empty. A pair
        /// with a part shorter than two characters makes Substring throw.
        /// </summary>
        public static string DBSwitch_Done(string OldDBStr, string DBSwitch)
        {
            if (string.IsNullOrEmpty(DBSwitch))
                return OldDBStr;
            OldDBStr = OldDBStr.ToLower();
            DBSwitch = DBSwitch.ToLower();
            string[] mytmppm = new string[1] { "[##]" };
            string[] mytemp = DBSwitch.Split(mytmppm, StringSplitOptions.RemoveEmptyEntries);
            foreach (string mysubtmp in mytemp)
            {
                string[] mystemp = mysubtmp.Split(',');
                if (mystemp.Length == 2)
                    OldDBStr = OldDBStr.Replace(mystemp[0].Substring(1, mystemp[0].Length - 2), mystemp[1].Substring(1, mystemp[1].Length - 2));
            }
            return OldDBStr;
        }
        
        public static string  ParseSql(string tsql, string parm)
        {
            // Calls the full overload with truncation of values longer than 8000 characters turned
            // on.
            return ParseSql(tsql, parm, 1);
        }

        /// <summary>
        /// parm holds "[##]"-separated entries of the form 'name','value'; each replaces every
        /// "#name#" in tsql with the value, matching the name case-insensitively. tsql is returned
        /// unchanged when it has no '#', or when parm contains neither "[##]" nor "','".
        /// </summary>
        public static string ParseSql(string tsql, string parm, int isCut8K)
        {
            if (string.IsNullOrEmpty(parm))
                return tsql;
            if (tsql == null || tsql == "" || tsql.Contains("#") == false)
                return tsql;
            if (parm.Contains("[##]") == true || parm.Contains("','") == true) //批量解析
            {
                // Swaps the multi-character separator for a single character so that a char Split
                // can be used; a value that itself contains that character would be cut apart.
                parm = parm.Replace("[##]", "╋");
                string[] mystemp2 = parm.Split('╋');
                foreach (string mystemp in mystemp2)
                {
                    if (mystemp != "")
                    {
                        // For the entry 'id','O''Neil', myindex is 3, objname is "id" and keyword
                        // is O''Neil, which becomes O'Neil once the doubled quote is collapsed. An
                        // entry without "','" gives -1 here and makes Substring throw.
                        int myindex = mystemp.IndexOf("','");
                        string objname = mystemp.Substring(1, myindex - 1);
                        string keyword = mystemp.Substring(myindex + 3, mystemp.Length - myindex - 4).Replace("''", "'");
                        // With truncation on, any value longer than 8000 characters is cut to its
                        // first 7900.
                        if ((isCut8K == 1) && (keyword.Length > 8000))
                            keyword = keyword.Substring(0, 7900);
                        tsql = Microsoft.VisualBasic.Strings.Replace(tsql, "#" + objname + "#", keyword, 1, -1, Microsoft.VisualBasic.CompareMethod.Text);
                    }
                }
            }
            return tsql;
        }

        public static string DataTableCreatedb(DataTable mydt1, ref string tabtemp)
        {
            lock (lockCreatedb)
            {
                // The lock makes concurrent callers wait, so the sleep and timestamp in the inner
                // method give each call its own name.
                return DataTableCreatedbSub(mydt1, ref tabtemp);
            }
        }

        /// <summary>
        /// Sets tabtemp to a new table name in the logs database (default schema), made from a
        /// timestamp to the ten-thousandth of a second plus a four-digit random number. Returns
        /// CREATE TABLE text with one column per DataTable column, mapped from its .NET type.
        /// </summary>
        public static string DataTableCreatedbSub(DataTable mydt1, ref string tabtemp)
        {
            Thread.Sleep(23);
            Random rd = new Random();
            tabtemp = "logs..[tempinto_" + DateTime.Now.ToString("yyMMddHHmmssffff") + rd.Next(10000).ToString("0000") + "]";
            StringBuilder sds = new StringBuilder("create table " + tabtemp + "(");
            for (int i = 0; i < mydt1.Columns.Count; i++)
            {
                // Doubling ']' stops a bracket in a column name from ending the bracketed
                // identifier early.
                string colname = mydt1.Columns[i].ColumnName.Replace("]", "]]");
                // A column named memo, in any case, always becomes text, whatever its .NET type.
                if (string.Compare(mydt1.Columns[i].ColumnName, "memo", true) == 0)
                {
                    sds.AppendLine("[" + colname + "] text,");
                    continue;
                }
                switch (mydt1.Columns[i].DataType.Name.ToLower())
                {
                    case "string":
                        sds.AppendLine("[" + colname + "] [varchar](max),");
                        break;
                    case "int32":
                        sds.AppendLine("[" + colname + "] int,");
                        break;
                    case "int16":
                        sds.AppendLine("[" + colname + "] smallint,");
                        break;
                    case "int64":
                        sds.AppendLine("[" + colname + "] bigint,");
                        break;
                    case "byte[]":
                        sds.AppendLine("[" + colname + "] image,");
                        break;
                    case "double":
                        sds.AppendLine("[" + colname + "] float,");
                        break;
                    case "boolean":
                        sds.AppendLine("[" + colname + "] bit,");
                        break;
                    case "datetime":
                        sds.AppendLine("[" + colname + "] DateTime,");
                        break;
                    case "decimal":
                        sds.AppendLine("[" + colname + "] money,");
                        break;
                    // Every type not listed above, for example Guid or Single, falls back to
                    // varchar(255).
                    default:
                        sds.AppendLine("[" + colname + "] [varchar](255),");
                        break;
                }
            }
            sds.Remove(sds.Length - 1, 1);
            sds.AppendLine(")");
            return sds.ToString();
        }

        /// <summary>
        /// Adds an N prefix to each quoted part of "[##]"-separated 'a','b' entries that lacks one,
        /// splitting each entry at its first comma and keeping "[##]" after every entry but the
        /// last. For example, 'a','b' becomes N'a',N'b'. Entries with no comma after the first
        /// character are dropped, and the text after a comma must have at least two characters or
        /// Substring throws.
        /// </summary>
        public static string ParmAddN(string str)
        {
            string rtstr = "";
            string[] temp = str.Split(new string[] { "[##]" }, StringSplitOptions.None);
            for (int i = 0; i < temp.Length; i++)
            {
                int index = temp[i].IndexOf(',');
                if (index > 0)
                {
                    string tama1 = temp[i].Substring(0, 2);
                    string tama2 = temp[i].Substring(index + 1, 2);
                    if (i != temp.Length - 1)
                    {
                        if (tama1 != "N'")
                            rtstr += "N" + temp[i].Substring(0, index + 1);
                        else
                            rtstr += temp[i].Substring(0, index + 1);
                        if (tama2 != "N'")
                            rtstr += "N" + temp[i].Substring(index + 1) + "[##]";
                        else
                            rtstr += temp[i].Substring(index + 1) + "[##]";
                    }
                    else
                    {
                        if (tama1 != "N'")
                            rtstr += "N" + temp[i].Substring(0, index + 1);
                        else
                            rtstr += temp[i].Substring(0, index + 1);
                        if (tama2 != "N'")
                            rtstr += "N" + temp[i].Substring(index + 1);
                        else
                            rtstr += temp[i].Substring(index + 1);
                    }
                }
            }
            return rtstr;
        }
        

        /// <summary>
        /// A space (32) becomes char 12288, and every other char below 127 moves up by 65248, so
        /// 'A' (65) becomes 65313. Control characters below 32 are shifted too; chars of 127 and
        /// above are unchanged.
        /// </summary>
        public static string StrToSBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 32)
                {
                    c[i] = (char)12288;
                    continue;
                }
                if (c[i] < 127)
                    c[i] = (char)(c[i] + 65248);
            }
            return new string(c);
        }

        /// <summary>
        /// Reverses StrToSBC for 12288 and for 65281 through 65374, which come back as 33 through
        /// 126. Shifted control characters are left as they are, so they do not round-trip.
        /// </summary>
        public static string StrToDBC(string input)
        {
            char[] c = input.ToCharArray();
            for (int i = 0; i < c.Length; i++)
            {
                if (c[i] == 12288)
                {
                    c[i] = (char)32;
                    continue;
                }
                if (c[i] > 65280 && c[i] < 65375)
                    c[i] = (char)(c[i] - 65248);
            }
            return new string(c);
        }

        public static string StripHTML(string strHtml)
        {
            string strOutput = strHtml;

            // The first pattern removes everything from '<' up to the next '>', for example
            // "<b>x</b>" becomes "x". The second removes a run of ']' followed by '>'.
            Regex r = new Regex("<[^>]+>|]+>");

            strOutput = r.Replace(strHtml, "");

            return strOutput;
        }

        /// <summary>
        /// Finds KeyStringA, then looks back up to 1000 characters, or as far back as the first
        /// KeyStringB when that is more than 1000 before A. It returns the text after the last
        /// KeyStringB in that window up to KeyStringC, including C when KeyCInclude is set. For
        /// example, with html "x&lt;b&gt;42&lt;/b&gt;END", A "END", B "&lt;b&gt;" and C
        /// "&lt;/b&gt;", the window is "x&lt;b&gt;42&lt;/b&gt;" and the result is "42", or
        /// "42&lt;/b&gt;" when C is included. Returns null when A or B is missing and "" when C
        /// does not follow B.
        /// </summary>
        public static string GetStringFromHtml(string html, string KeyStringA, string KeyStringB, string KeyStringC, bool KeyCInclude)
        {
            int maxsubstrlength = 1000;
            int iB = html.IndexOf(KeyStringB);
            int iA = html.IndexOf(KeyStringA);
            // The wider window applies only when both keys appear after index 0.
            if ((iA > 0) && (iB > 0) && ((iA - iB) > 1000))
            {
                maxsubstrlength = iA - iB;
            }
            if (iA < 0)
                return null;
            // When A is within the first 1000 characters, the window starts at the beginning of
            // the text; when A is at index 0 the window is empty and the method returns null.
            if (iA < maxsubstrlength)
                maxsubstrlength = iA;
            string tempstr;
            if ((iA - maxsubstrlength) < 0)
                tempstr = html.Substring(0, iA);
            else
                tempstr = html.Substring(iA - maxsubstrlength, maxsubstrlength);

            int iBB = tempstr.LastIndexOf(KeyStringB);
            if (iBB < 0)
                return null;
            iBB += KeyStringB.Length;
            int iCC = 0;
            if (KeyCInclude)
            {
                iCC = tempstr.IndexOf(KeyStringC, iBB) + KeyStringC.Length;
            }
            else
                iCC = tempstr.IndexOf(KeyStringC, iBB);
            // iBB is already past B's end here, so any B found in the window makes it positive;
            // the test fails only when C is missing after B.
            if ((iCC > iBB) && (iBB > 0))
            {
                return tempstr.Substring(iBB, iCC - iBB);
            }
            return "";
        }
        
        /// <summary>
        /// Returns 0 for null, empty, "false", "." and "-", and 1 for "true". Otherwise the text
        /// must match an optional minus, digits, dots and then at most four digits, and anything
        /// from the first '.' on is dropped. For example, "12.5" gives 12 and "1..2" gives 1.
        /// "1.23456" fails the pattern and gives 0, "-.5" leaves "-" and gives 0, and values
        /// outside Int32 give 0.
        /// </summary>
        public static int StrToInt(string str1)
        {
            if (string.IsNullOrEmpty(str1))
            {
                return 0;
            }
            if (string.Compare(str1, "false", true) == 0)
            {
                return 0;
            }
            if (string.Compare(str1, "true", true) == 0)
            {
                return 1;
            }
            if (str1 == ".")
            {
                return 0;
            }
            if (string.Compare(str1,"-",true) == 0)
            {
                return 0;
            }
            Regex re = new Regex(@"^(-?[0-9]*[.]*[0-9]{0,4})$");
            if (re.IsMatch(str1))
            {
                if (str1.IndexOf(".") >= 0)
                {
                    str1 = str1.Substring(0, str1.IndexOf("."));
                }
                if (string.IsNullOrEmpty(str1))
                {
                    str1 = "0";
                }
                int i;
                try
                {
                    i = Convert.ToInt32(str1);
                }
                catch (System.FormatException )
                {
                    return 0;
                }
                catch (System.OverflowException )
                {
                    return 0;
                }
                return i;
            }
            else
                return 0;
        }

        public static int StrToInt(object str1)
        {
            // A database null gives an empty string from ToString, and so 0.
            if (str1 != null)
                return StrToInt(str1.ToString());
            else
                return 0;
        }
        
        /// <summary>
        /// Applies the same special cases and pattern as StrToInt but keeps the fraction. Text that
        /// fails the pattern is still tried with Convert.ToDecimal, so "1.23456" gives 1.23456, and
        /// failures give 0. In the pattern branch only FormatException is caught, so "1..2" gives
        /// 0, but a digit string too long for decimal throws an OverflowException to the caller.
        /// </summary>
        public static decimal StrToDec(string str1)
        {
            decimal rt = 0;
            if (string.IsNullOrEmpty(str1))
            {
                return 0M;
            }
            if (string.Compare(str1, "false", true) == 0)
            {
                return 0M;
            }
            if (string.Compare(str1, "true", true) == 0)
            {
                return 1M;
            }
            if (str1 == ".")
            {
                return 0M;
            }
            if (string.Compare(str1, "-", true) == 0)
            {
                return 0;
            }
            Regex re = new Regex(@"^(-?[0-9]*[.]*[0-9]{0,4})$");
            if (re.IsMatch(str1))
            {
                try
                {
                    rt = Convert.ToDecimal(str1);
                }
                catch (FormatException )
                {
                    return 0M;
                }
                return rt;
            }
            try
            {
                rt = Convert.ToDecimal(str1);
            }
            catch { }
            return rt;
        }

        /// <summary>
        /// A boxed decimal is rounded to 4 places with decimal.Round's default to-even rule, so
        /// 1.00005 gives 1.0000. Any other type goes through its string form and the string
        /// overload.
        /// </summary>
        public static decimal StrToDec(object str1)
        {
            if (str1 != null)
                if (str1.GetType().Equals(typeof(decimal)))
                    return decimal.Round((decimal)str1, 4);
                else
                    return StrToDec(str1.ToString());
            else
                return 0;
        }

        public static int strByteLength(string strTemp)
        {
            // The count uses Encoding.Default, so the same string can give different lengths on
            // platforms with different default encodings.
            return Encoding.Default.GetByteCount(strTemp);
        }

        /// <summary>
        /// "#RRGGBB" is read as three hex bytes, so "#FF8000" gives (255, 128, 0). Bad hex shows a
        /// message box and returns white. Any other string goes to Color.FromName, and any
        /// exception, including one from a null name, also returns white.
        /// </summary>
        public static Color ColorFromName(string ColorName)
        {
            try
            {
                if ((ColorName.Length == 7) && (ColorName.Substring(0, 1) == "#"))
                {
                    try
                    {
                        int R = Convert.ToInt16("0x" + ColorName.Substring(1, 2), 16);
                        int G = Convert.ToInt16("0x" + ColorName.Substring(3, 2), 16);
                        int B = Convert.ToInt16("0x" + ColorName.Substring(5, 2), 16);
                        return Color.FromArgb(R, G, B);
                    }
                    catch (System.Exception eee)
                    {
                        MessageBox.Show(eee.Message, "ColorFromName");
                    }
                }
                else
                    return Color.FromName(ColorName);
            }
            catch { }
            return Color.FromArgb(255, 255, 255);
        }

        /// <summary>
        /// For each column named like sel_name@codes, longer than 8 characters and containing '@',
        /// '$' and '#', the column in the input table is renamed to name, and a lookup table called
        /// name is built from codes. For example, "sel_sex@1$Male#2$Female" renames the column to
        /// "sex" and adds a table "sex" with rows (1, Male) and (2, Female). The returned DataSet
        /// is named "code".
        /// </summary>
        public static DataSet getColumnCode(DataTable mydtdata)
        {
            string mytmp;
            string columnname;
            string codetab;
            DataSet myds = new DataSet("code");
            DataTable mydt;
            for (int i = 0; i < mydtdata.Columns.Count; i++)
            {
                mytmp = mydtdata.Columns[i].ColumnName;
                if (mytmp.Length > 8)
                    if ((string.Compare(mytmp.Substring(0, 4), "sel_", true) == 0) && (mytmp.Contains("@")) && (mytmp.Contains("$")) && (mytmp.Contains("#")))
                    {
                        columnname = mytmp.Substring(4, mytmp.IndexOf('@') - 4);
                        codetab = mytmp.Substring(mytmp.IndexOf('@') + 1, mytmp.Length - mytmp.IndexOf('@') - 1);
                        mydtdata.Columns[i].ColumnName = columnname;
                        mydt = parseCode(codetab);
                        mydt.TableName = columnname;
                        myds.Tables.Add(mydt);
                    }
            }
            return myds;
        }

        /// <summary>
        /// Splits on '#', then each part on '$' into objname and objjc; objid and objorder are the
        /// 1-based position and parentid is 0. Every part, including an empty one left by a
        /// trailing '#', needs a '$', or the [1] index throws. All five columns are strings, so the
        /// numbers are stored as text.
        /// </summary>
        private static DataTable parseCode(string cstr)
        {
            string[] temp = cstr.Split('#');
            string a, b;
            DataTable mydt = new DataTable();
            mydt.Columns.Add("objname");
            mydt.Columns.Add("objjc");
            mydt.Columns.Add("objid");
            mydt.Columns.Add("parentid");
            mydt.Columns.Add("objorder");
            for (int i = 0; i < temp.Length; i++)
            {
                a = temp[i].Split('$')[0];

                b = temp[i].Split('$')[1];

                mydt.Rows.Add(a, b, i + 1, 0, i + 1);
            }
            return mydt;
        }

        /// <summary>
        /// Any parse failure, including null, returns false; zero and negative values also return
        /// false.
        /// </summary>
        public static bool IsPositveDecimal(string str)
        {
            decimal result;
            try
            {
                result = decimal.Parse(str);
            }
            catch (System.Exception)
            {
                return false;
            }
            if (result > 0.0M)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns a message instead of words for input that is not positive or exceeds
        /// 999,999,999,999.99. A value without '.' gets the integer words plus "元整"; otherwise the
        /// integer and fractional parts are converted separately. For example, "1005.3" becomes
        /// "壹仟零伍元叁角" and "0.5" becomes "零元伍角".
        /// </summary>
        public static string ConvertSum(string str)
        {
            //判断z该数是否为正数
            if (IsPositveDecimal(str) == false)
            {
                return "输入的不是正数字！";
            }

            //定义要返回的字符串
            String RMBstr;

            //判断该数是否大于999,999,999,999.99
            if (double.Parse(str) > 999999999999.99)
            {
                return "数字太大，无法换算，请输入一万亿元以下的金额";
            }
            char[] ch = new char[] { '.' };
            string[] strArray2 = null;
            strArray2 = str.Split(ch);

            //如果数字不包含小数点，则将该数字整数部分转换成汉字
            if (strArray2.Length == 1)
            {
                RMBstr = ConvertData(str) + "元整";
                return RMBstr;
            }

            //如果数字包含小数点，则将整数部分和小数部分分别转换后相加
            else
            {
                RMBstr = ConvertData(strArray2[0]) + "元";
                RMBstr = RMBstr + ConvertXiaoShu(strArray2[1]);
                return RMBstr;
            }
        }

        public static string ConvertSum(object str)
        {
            // Null gives an empty string rather than the not-a-number message.
            if (str != null)
                return ConvertSum(str.ToString());
            else
                return "";
        }

        /// <summary>
        /// Converts up to 12 digits in groups of four from the right, joined by 萬 and 億, then
        /// collapses zero runs; longer input gives "". For example, "100000" has the low group
        /// "0000", which becomes "零", and the high group "10", which becomes "壹拾". Together these
        /// give "壹拾萬零", and the tail rule below trims it to "壹拾萬".
        /// </summary>
        internal static string ConvertData(string str)
        {
            string strtemp = "";
            string RMB = "";
            int temi = str.Length;

            //转换4位及下的数字,低位起始
            if (temi <= 4)
            {
                RMB = ConvertDigit(str);
            }

            //转换8位及下的数字，低位起始
            else if (temi <= 8)
            {
                strtemp = str.Substring(temi - 4, 4);
                RMB = ConvertDigit(strtemp);
                strtemp = str.Substring(0, temi - 4);
                RMB = ConvertDigit(strtemp) + "萬" + RMB;
                RMB = RMB.Replace("零零", "零");
            }

            //转换12位及下的数字，低位起始
            else if (temi <= 12)
            {
                strtemp = str.Substring(temi - 4, 4);
                RMB = ConvertDigit(strtemp);
                strtemp = str.Substring(temi - 8, 4);
                RMB = ConvertDigit(strtemp) + "萬" + RMB;
                strtemp = str.Substring(0, temi - 8);
                RMB = ConvertDigit(strtemp) + "億" + RMB;
                RMB = RMB.Replace("零億", "億");
                RMB = RMB.Replace("零萬", "零");
                RMB = RMB.Replace("零零", "零");
                RMB = RMB.Replace("零零", "零");
            }

            // A 零 left at the very end after 佰, 仟, 萬 or 億 is dropped.
            temi = RMB.Length;
            if (temi >= 2)
            {
                switch (RMB.Substring(temi - 2, 2))
                {
                    case "佰零":
                        RMB = RMB.Substring(0, temi - 2) + "佰";
                        break;
                    case "仟零":
                        RMB = RMB.Substring(0, temi - 2) + "仟";
                        break;
                    case "萬零":
                        RMB = RMB.Substring(0, temi - 2) + "萬";
                        break;
                    case "億零":
                        RMB = RMB.Substring(0, temi - 2) + "億";
                        break;
                }
            }
            return RMB;
        }

        /// <summary>
        /// Reads only the first two digits, as 角 and 分; zero units are then removed, so "05" gives
        /// "伍分". A single digit keeps its unit, so "0" gives "零角". An empty string makes Substring
        /// throw.
        /// </summary>
        internal static string ConvertXiaoShu(string str)
        {
            string RMB;

            int lenth = str.Length;
            if (lenth == 1)
            {
                RMB = ConvertChinese(str) + "角";
                return RMB;
            }
            else
            {
                String strtemp = str.Substring(0, 1);
                RMB = ConvertChinese(strtemp) + "角";
                strtemp = str.Substring(1, 1);
                RMB = RMB + ConvertChinese(strtemp) + "分";
                RMB = RMB.Replace("零分", "");
                RMB = RMB.Replace("零角", "");
                return RMB;
            }
        }

        /// <summary>
        /// Handles lengths 1 to 4 and returns "" for any other length. It then removes a 零 directly
        /// after 拾, so "20" gives "贰拾" and "1010" gives "壹仟零壹拾".
        /// </summary>
        internal static string ConvertDigit(string str)
        {
            int lenth = str.Length;
            string RMB = "";
            switch (lenth)
            {
                case 1:
                    RMB = ConvertChinese(str);
                    break;
                case 2:
                    RMB = Convert2Digit(str);
                    break;
                case 3:
                    RMB = Convert3Digit(str);
                    break;
                case 4:
                    RMB = Convert4Digit(str);
                    break;
            }
            RMB = RMB.Replace("拾零", "拾");
            lenth = RMB.Length;
            return RMB;
        }

        /// <summary>
        /// Writes each digit with its unit, for example "1005" gives "壹仟零佰零拾伍". A zero with its
        /// unit then becomes a bare 零, giving "壹仟零零零伍", and runs of 零 collapse to one, giving
        /// "壹仟零伍".
        /// </summary>
        internal static string Convert4Digit(string str)
        {
            string temstr;
            string RMB = "";
            temstr = str.Substring(0, 1);
            RMB = RMB + ConvertChinese(temstr) + "仟";
            temstr = str.Substring(1, 1);
            RMB = RMB + ConvertChinese(temstr) + "佰";
            temstr = str.Substring(2, 1);
            RMB = RMB + ConvertChinese(temstr) + "拾";
            temstr = str.Substring(3, 1);
            RMB = RMB + ConvertChinese(temstr);
            RMB = RMB.Replace("零仟", "零");
            RMB = RMB.Replace("零佰", "零");
            RMB = RMB.Replace("零拾", "零");
            // Each Replace makes one left-to-right pass without rescanning, so "零零零零" needs two
            // passes to become "零"; the passes are repeated to cover the longest run.
            RMB = RMB.Replace("零零", "零");
            RMB = RMB.Replace("零零", "零");
            RMB = RMB.Replace("零零", "零");
            return RMB;
        }

        /// <summary>
        /// Same steps as Convert4Digit without the thousands place; "105" gives "壹佰零伍".
        /// </summary>
        internal static string Convert3Digit(string str)
        {
            string temstr;
            string RMB = "";
            temstr = str.Substring(0, 1);
            RMB = RMB + ConvertChinese(temstr) + "佰";
            temstr = str.Substring(1, 1);
            RMB = RMB + ConvertChinese(temstr) + "拾";
            temstr = str.Substring(2, 1);
            RMB = RMB + ConvertChinese(temstr);
            RMB = RMB.Replace("零佰", "零");
            RMB = RMB.Replace("零拾", "零");
            RMB = RMB.Replace("零零", "零");
            RMB = RMB.Replace("零零", "零");
            return RMB;
        }

        /// <summary>
        /// "10" gives "壹拾零" here; ConvertDigit then drops the trailing 零.
        /// </summary>
        internal static string Convert2Digit(string str)
        {
            string temstr;
            string RMB = "";
            temstr = str.Substring(0, 1);
            RMB = RMB + ConvertChinese(temstr) + "拾";
            temstr = str.Substring(1, 1);
            RMB = RMB + ConvertChinese(temstr);
            RMB = RMB.Replace("零拾", "零");
            RMB = RMB.Replace("零零", "零");
            return RMB;
        }

        /// <summary>
        /// Maps exactly one ASCII digit to its uppercase money numeral; any other string, including
        /// a multi-character one, gives "".
        /// </summary>
        internal static string ConvertChinese(string str)
        {
            string retstr = "";
            switch (str)
            {
                case "0":
                    retstr = "零";
                    break;
                case "1":
                    retstr = "壹";
                    break;
                case "2":
                    retstr = "贰";
                    break;
                case "3":
                    retstr = "叁";
                    break;
                case "4":
                    retstr = "肆";
                    break;
                case "5":
                    retstr = "伍";
                    break;
                case "6":
                    retstr = "陆";
                    break;
                case "7":
                    retstr = "柒";
                    break;
                case "8":
                    retstr = "捌";
                    break;
                case "9":
                    retstr = "玖";
                    break;
            }
            return retstr;
        }

        //密码安全级别
        public enum PasswordLevel { None=0, Very_Week = 1, Week, Good, Strong, Very_Strong }

        /// <summary> 
        /// 自动验证密码强度 
        /// </summary> 
        /// <param name="paswword">要验证密码</param> 
        /// <returns>密码级别</returns>
        public static PasswordLevel GetPasswordLevel(string paswword)
        {
            // Checks run in order: empty gives None; 6 characters or fewer, or one fixed literal,
            // gives Week whatever the score. After that the score is banded every 20 points: 0-19
            // Very_Week, 20-39 Week, 40-59 Good, 60-79 Strong and 80 or more Very_Strong. For
            // example, "abcdefgh" scores 22 and is rated Week.
            if (string.IsNullOrEmpty(paswword))
                return PasswordLevel.None;
            int ps = GetPasswordScore(paswword);
            if (paswword.Length <= 6)
                return PasswordLevel.Week;
            if (string.Compare(paswword, "a123456")==0)
                return PasswordLevel.Week;
            if (ps >= 0 && ps < 20)
                return PasswordLevel.Very_Week;
            if (ps >= 20 && ps < 40)
                return PasswordLevel.Week;
            if (ps >= 40 && ps < 60)
                return PasswordLevel.Good;
            if (ps >= 60 && ps < 80)
                return PasswordLevel.Strong;
            if (ps >= 80)
                return PasswordLevel.Very_Strong;
            return PasswordLevel.None;
        }

        //自定义验证密码强度
        public static int GetPasswordScore(string password)
        {
            // 删除所有空格
            password = new Regex(@"\s+").Replace(password, "");
            // 空密码的得分
            if (password.Length == 0)
                return 0;

            // 变量定义
            string strPassword = password.ToLower();
            // After removing whitespace, char.IsUpper, IsLower and IsNumber sort each character,
            // so non-ASCII letters and digits count as well; everything else counts as a symbol.
            int nScore = 0, nLength = 0, nAlphaUC = 0, nAlphaLC = 0, nNumber = 0, nSymbol = 0, nMidChar = 0;
            int nRequirements = 0, nRepChar = 0;
            int nConsecAlphaUC = 0, nConsecAlphaLC = 0, nConsecNumber = 0;
            int nTmpAlphaUC = 0, nTmpAlphaLC = 0, nTmpNumber = 0;
            int nSeqAlpha = 0, nSeqNumber = 0;


            // 密码的长度
            nLength = password.Length;

            // 循环密码
            for (int i = 0; i < nLength; i++)
            {
                // 字母统计
                if (char.IsUpper(password[i]))
                {
                    if (nTmpAlphaUC != 0 && (nTmpAlphaUC + 1) == i)
                    {
                        nConsecAlphaUC++;
                    }
                    nTmpAlphaUC = i;
                    nAlphaUC++;
                }
                else if (char.IsLower(password[i]))
                {
                    if (nTmpAlphaLC != 0 && (nTmpAlphaLC + 1) == i)
                    {
                        nConsecAlphaLC++;
                    }
                    nTmpAlphaLC = i;
                    nAlphaLC++;
                }
                // 数字统计
                else if (char.IsNumber(password[i]))
                {
                    // A digit or symbol counts as a middle character only when it is neither the
                    // first nor the last character.
                    if (i > 0 && i < (nLength - 1))
                    {
                        nMidChar++;
                    }

                    if (nTmpNumber != 0 && (nTmpNumber + 1) == i)
                    {
                        nConsecNumber++;

                    }
                    nTmpNumber = i;
                    nNumber++;
                }
                // 符号统计
                else
                {
                    if (i > 0 && i < (nLength - 1))
                    {
                        nMidChar++;
                    }
                    nSymbol++;
                }
                // 密码中每个字符重复个数统计
                for (int j = 0; j < nLength; j++)
                {
                    if (i != j)
                    {
                        if (strPassword[i].Equals(strPassword[j]))
                        {
                            nRepChar++;
                        }
                    }
                }
            }
            // 密码中连续字母字符串统计
            string sAlphas = "abcdefghijklmnopqrstuvwxyz";
            // Each of the 23 letter triples from "abc" to "wxy" counts once if it appears forward
            // or reversed in the lower-cased password, however often it occurs.
            int nAlphasCount = 3;
            for (int s = 0; s < sAlphas.Length - nAlphasCount; s++)
            {           
                string sFwd = sAlphas.Substring(s, nAlphasCount);
                char[] ch = sFwd.ToCharArray();
                Array.Reverse(ch);
                string sRev = new string(ch);
                if (strPassword.IndexOf(sFwd) != -1 || strPassword.IndexOf(sRev.ToString()) != -1)
                {
                    nSeqAlpha++;
                }
            }
            // The loop bound is 8, so only the triples "012" through "789" and their reverses,
            // such as "321", are checked.
            string sNumbers = "01234567890";
            int nNumbersCount = 3;
            for (int s = 0; s < sNumbers.Length - nNumbersCount; s++)
            {

                string sFwd = sNumbers.Substring(s, nNumbersCount);

                char[] ch = sFwd.ToCharArray();
                Array.Reverse(ch);
                string sRev = new string(ch);

                if (strPassword.IndexOf(sFwd) != -1 || strPassword.IndexOf(sRev.ToString()) != -1)
                {
                    nSeqNumber++;

                }
            }

            // 不含字母直接返回21分
            if (nAlphaUC == 0 && nAlphaLC == 0)
                return 21;

            //加密得分计算 
            nScore += nLength * 4;

            nScore += nAlphaUC * 2;
            nScore += nAlphaLC * 2;
            nScore += nNumber * 4;
            nScore += nSymbol * 6;
            nScore += nMidChar * 2;


            // 加分项条件计算 
            if (nAlphaUC > 0)
                nRequirements++;
            if (nAlphaLC > 0)
                nRequirements++;
            if (nNumber > 0)
                nRequirements++;
            if (nSymbol > 0)
                nRequirements++;


            // 加分项
            if ((nLength >= 8) && (nRequirements >= 3))
                nScore += ( nRequirements + 1) * 2;

            // 减法项条件计算
            if (nAlphaLC > 0 || nAlphaUC > 0)
            {
                // Letters-only passwords lose one point per character; for "abcdefgh" the score
                // goes from 48 to 40, and its six letter triples then take off 18, leaving 22.
                if (nSymbol == 0 && nNumber == 0) // AlphasOnly 
                  nScore -= nLength;
            }
            if (nAlphaLC == 0 && nAlphaUC == 0 && nSymbol == 0 && nNumber > 0)// NumbersOnly 
               nScore -= nLength;

            if (nAlphaLC == 0 && nAlphaUC == 0 && nSymbol == 0 && nNumber > 0  && nLength <= 6)
                nScore -= 3;

            // 减分项 
            nScore -= nSeqAlpha * 3;
            nScore -= nSeqNumber * 3;




            // The final score is clamped to the range 0 to 100.
            if (nScore < 0)
                nScore = 0;
            if (nScore > 100)
                nScore = 100;
            return nScore;
        }
    }
}
