/*
 * Builds the objects a caller uses to read warehouse data and to sync with a warehouse system.
 * Each object gets the database switch, user name and grid captured by the constructor. The two
 * create methods only read the stored fields, so one factory can create objects repeatedly.
 * CreateInterFaceSync matches its own argument, not the stored wmsType, against fixed names.
 */
namespace WareHouse
{
    using System.Windows.Forms;
	using WareHouse.BaishiXin;
	using WareHouse.FaWang;
    using WareHouse.MivoRa;
	using WareHouse.EMS;
	using WareHouse.Renvivo;
    using WareHouse.Daldanor;
    using WareHouse.JingDong;
	using WareHouse.FenroLio;
    using WareHouse.KuWuNew;
    using WareHouse.wuliubaoxin;

    /// <summary>
    /// Picks the warehouse integration class from the warehouse type name. Only 富勒, 发网, EMS and 京东
    /// also receive storeType.
    /// </summary>
    public class ClsFactory
    {
        private string DBSwitch = "";
        /// <summary>
        /// This default grid is replaced in the constructor, so every object built by one factory
        /// shares the caller's grid instance.
        /// </summary>
        private DataGridView dgv = new DataGridView();
        private string storeType = "";
        private string UserName = "";
        /// <summary>
        /// The stored wmsType reaches only ClsGetDataInfo.
        /// </summary>
        private string wmsType = "";

        /// <summary>
        /// Values are stored as given, with no null or empty checks.
        /// </summary>
        public ClsFactory(string DBSwitch, string UserName, string wmsType, DataGridView dgv, string storeType)
        {
            this.DBSwitch = DBSwitch;
            this.UserName = UserName;
            this.wmsType = wmsType;
            this.dgv = dgv;
            this.storeType = storeType;
        }

        public InterFaceGetInfo CreateClsGetDataInfo()
        {
            // The info object always gets the constructor's wmsType and storeType, whatever sync
            // type is chosen later.
            return new ClsGetDataInfo(this.DBSwitch, this.UserName, this.wmsType, this.dgv, this.storeType);
        }

        /// <summary>
        /// Matching uses string ==, which is exact and case-sensitive. For example, "京东" gives a
        /// JDBusinessLogic with storeType, while "ems" matches nothing and falls through to null.
        /// </summary>
        public InterFaceSync CreateInterFaceSync(string wmsType)
        {
            // The names are all distinct, so reordering these checks does not change which class
            // is returned.
            if (wmsType == "百世")
            {
                return new ClsBaishiWuliuBLL(this.DBSwitch, this.UserName, wmsType, this.dgv);
            }
            if (wmsType == "物流宝")
            {
                return new ClsWuliubaoWuliuBLL(this.DBSwitch, this.UserName, wmsType, this.dgv);
            }
            if (wmsType == "科捷")
            {
                return new FenroLioWuliuBLL(this.DBSwitch, this.UserName, wmsType, this.dgv);
            }
            if (wmsType == "酷武新")
            {
                return new KuWuNewBLL(this.DBSwitch, this.UserName, wmsType, this.dgv);
            }
            if (wmsType == "富勒")
            {
                return new MivoRaBusinessLogic(this.DBSwitch, this.UserName, wmsType, this.dgv, this.storeType);
            }
            if (wmsType == "伊藤忠")
            {
                return new ItochuBusinessLogic(this.DBSwitch, this.UserName, wmsType, this.dgv);
            }
            if (wmsType == "厚德宝")
            {
                return new ClsRenvivoBLL(this.DBSwitch, this.UserName, wmsType, this.dgv);
            }
            if (wmsType == "发网")
            {
                return new FaWangBusinessLogic(this.DBSwitch, this.UserName, wmsType, this.dgv, this.storeType);
            }
            if (wmsType == "EMS")
            {
                return new EMSBusinessLogic(this.DBSwitch, this.UserName, wmsType, this.dgv, this.storeType);
            }
            if (wmsType == "京东")
            {
                return new JDBusinessLogic(this.DBSwitch, this.UserName, wmsType, this.dgv, this.storeType);
            }
            // Unknown type names give null, so callers must check before using the result.
            return null;
        }
    }
}
