using System.Data;

namespace TALVENO.Server.DAL
{
    /// <summary>
    /// 同步本地缓存的服务器查询:对象名 WT_USR_T0904_xx;上传的数据集(本地最大rowver)在服务器端为临时表tempinto(tempinto1...)
    /// </summary>
    public class AllWaitingSynchronizationDataServerDAL : DataConnectionServerDAL
    {
        public DataSet GetUSR_T0904_02(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_02");
        }

        public DataSet GetUSR_T0904_02_1(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_02_1");
        }

        public DataSet GetUSR_T0904_02_2(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_02_2");
        }

        public DataSet GetUSR_T0904_02_3(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_02_3");
        }

        public DataSet GetUSR_T0904_02_4(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_02_4");
        }

        public DataSet GetUSR_T0904_02_5(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_02_5");
        }

        public DataSet GetUSR_T0904_04(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_04");
        }

        public DataSet GetUSR_T0904_06(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_06");
        }

        public DataSet GetUSR_T0904_06_1(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_06_1");
        }

        /// <summary>
        /// 按对象名查询,myst1随请求上传
        /// </summary>
        public DataSet GetDataSourceByObjname(string objname, DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet(objname);
        }

        /// <summary>
        /// 分页取本地最大rowver之后的记录:page从0开始,num为每页条数
        /// </summary>
        public DataSet GetUSR_T0904_08(DataSet myst1, int page, int num)
        {
            updata = myst1;
            parm.Add("page", page.ToString());
            parm.Add("num", num.ToString());
            return WTSelectDataSet("WT_USR_T0904_08");
        }

        /// <summary>
        /// 本地最大rowver之后的记录数、每页条数和页数
        /// </summary>
        public DataSet GetUSR_T0904_08_1(string maxrowver)
        {
            parm.Add("maxrowver", maxrowver);
            return WTSelectDataSet("WT_USR_T0904_08_1");
        }

        public DataSet GetUSR_T0904_08_2(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_08_2");
        }

        public DataSet GetUSR_T0904_08_52(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_08_52");
        }

        public DataSet GetUSR_T0904_08_54(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_08_54");
        }

        public DataSet GetUSR_T0904_08_3(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_08_3");
        }

        public DataSet GetUSR_T0904_10(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_10");
        }

        public DataSet GetUSR_T0904_56(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_56");
        }

        public DataSet GetUSR_T0904_12(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_12");
        }

        public DataSet GetUSR_T0904_14(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_14");
        }

        public DataSet GetUSR_T0904_16(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_16");
        }

        public DataSet GetUSR_T0904_18(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_18");
        }

        public DataSet GetUSR_T0904_20(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_20");
        }

        public DataSet GetUSR_T0904_22()
        {
            return WTSelectDataSet("WT_USR_T0904_22");
        }

        public DataSet GetUSR_T0904_24()
        {
            return WTSelectDataSet("WT_USR_T0904_24");
        }

        public DataSet GetUSR_T0904_26(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_26");
        }

        public DataSet GetUSR_T0904_28(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_28");
        }

        public DataSet GetUSR_T0904_30(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_30");
        }

        public DataSet GetUSR_T0904_32(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_32");
        }

        public DataSet GetUSR_T0904_34(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_34");
        }

        public DataSet GetUSR_T0904_36(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_36");
        }

        public DataSet GetUSR_T0904_37(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_37");
        }

        public DataSet GetUSR_T0904_38(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_38");
        }

        public DataSet GetUSR_T0904_39(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_39");
        }

        /// <summary>
        /// 分页取本地最大rowver之后的记录:page从0开始,num为每页条数
        /// </summary>
        public DataSet GetUSR_T0904_40(DataSet myst1, int page, int num)
        {
            updata = myst1;
            parm.Add("page", page.ToString());
            parm.Add("num", num.ToString());
            return WTSelectDataSet("WT_USR_T0904_40");
        }

        /// <summary>
        /// 本地最大rowver之后的记录数、每页条数和页数
        /// </summary>
        public DataSet GetUSR_T0904_40_1(string maxrowver)
        {
            parm.Add("maxrowver", maxrowver);
            return WTSelectDataSet("WT_USR_T0904_40_1");
        }

        /// <summary>
        /// 分页取本地最大rowver之后的记录:page从0开始,num为每页条数
        /// </summary>
        public DataSet GetUSR_T0904_09(DataSet myst1, int page, int num)
        {
            updata = myst1;
            parm.Add("page", page.ToString());
            parm.Add("num", num.ToString());
            return WTSelectDataSet("WT_USR_T0904_09");
        }

        /// <summary>
        /// 本地最大rowver之后的记录数、每页条数和页数
        /// </summary>
        public DataSet GetUSR_T0904_09_1(string maxrowver)
        {
            parm.Add("maxrowver", maxrowver);
            return WTSelectDataSet("WT_USR_T0904_09_1");
        }

        public DataSet GetUSR_T0904_42(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_42");
        }

        public DataSet GetUSR_T0904_44(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_44");
        }

        public DataSet GetUSR_T0904_46(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_46");
        }

        public DataSet GetUSR_T0904_48(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_48");
        }

        public DataSet GetUSR_T0904_50(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_50");
        }

        public DataSet GetUSR_T0904_60(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_60");
        }

        public DataSet GetUSR_T0904_58(DataSet myst1)
        {
            updata = myst1;
            return WTSelectDataSet("WT_USR_T0904_58");
        }
    }
}
