using System.Windows.Forms;




namespace VelraVia.Commons
{
    /// <summary>
    /// Suffixes that BaseConfiger.GridStyleFilePath takes to form each grid's layout file path.
    /// ORDER_LIST is the one the order list uses to restore its layout. The values must stay
    /// distinct, or two grids would share a layout file.
    /// </summary>
    public static class CSSFilePath
    {
        public const string ORDER_LIST = "_ORDERLIST";
        public const string DETAIL_ORDER = "_DETAILLIST";
        public const string SUIT = "_SUITLIST";
        public const string SALE = "_SALELIST";
        public const string MERGEHISTORY = "_MERGELIST";
        public const string ONLINE = "_ONLINELIST";
        public const string OPERATIONLOG = "_OPERATION";
        public const string LOG = "_LOGLIST";
        public const string PAYMENT = "_PAYMENTLIST";
        public const string STORAGE = "_STORAGELIST";
        public const string SUMMARY = "_SUMMARYLIST";

        public const string INVOICE = "_INVOICELIST";

        /// <summary>
        /// 手工筛单-增加更多商品界面
        /// </summary>
        public const string ADDMOREPRO = "_ADDMOREPRO";
        /// <summary>
        /// 手工筛单-添加商品界面
        /// </summary>
        public const string ADDPRO = "_ADDPRO";
        /// <summary>
        /// 手工筛单-商品添加成功界面
        /// </summary>
        public const string ADDEDPRO = "_ADDEDPRO";
        /// <summary>
        /// 手工筛单-日志界面
        /// </summary>
        public const string ALLLOG = "_ALLLOG";


        /// <summary>
        /// 手工筛单-更改商品界面
        /// </summary>
        public const string CHANGEPRO = "_CHANGEPRO";


        /// <summary>
        /// 手工筛单-更改的商品
        /// </summary>
        public const string CHANGEINGPRO = "_CHANGEINGPRO";

        /// <summary>
        /// 手工筛单-生产界面
        /// </summary>
        public const string PRODUCE = "_PRODUCE";

        /// <summary>
        /// 手工筛单-颜色界面
        /// </summary>
        public const string COLOR = "_COLOR";

        /// <summary>
        /// 手工筛单-判断界面
        /// </summary>
        public const string COPY = "_COPY";

        /// <summary>
        /// 手工筛单-复制界面
        /// </summary>
        public const string COPYPRO = "_COPYPRO";

        /// <summary>
        /// 手工筛单-csv淘宝界面
        /// </summary>
        public const string CSVTAOBAO = "_CSVTAOBAO";

        /// <summary>
        /// 手工筛单-csv团购界面
        /// </summary>
        public const string CSVTUANGOU = "_CSVTUANGOU";

        /// <summary>
        /// 手工筛单-设置备货界面
        /// </summary>
        public const string SENDGOODS = "_SENDGOODS";

        /// <summary>
        /// 手工筛单-设置缺货界面
        /// </summary>
        public const string SHORTAGE = "_SHORTAGE";

        /// <summary>
        /// 手工筛单-缺货商品界面
        /// </summary>
        public const string SHORTAGEPRO = "_SHORTAGEPRO";

        /// <summary>
        /// 手工筛单-判断界面
        /// </summary>
        public const string SPLITORDER = "_SPLITORDER";

        /// <summary>
        /// 手工筛单-宝贝套装界面
        /// </summary>
        public const string SUBSUIT = "_SUBSUIT";

        /// <summary>
        /// 合单界面
        /// </summary>
        public const string MERGE = "_MERGE";
    }
}
