#region
using System.Collections.Generic;
using System.Data;
#endregion
namespace DortaRo {
    /// <summary>
    /// Every stock or listing call returns a string and reports problems through errMsg. Quantities
    /// are passed as strings.
    /// </summary>
    public interface IAutoUpDownFrame {
        #region 库存更新

        /// <summary>
        /// 库存更新API
        /// </summary>
        /// <param name="num_iid"></param>
        /// <param name="properties"></param>
        /// <param name="quantity"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        string UpdateSKU(string num_iid, string properties, string quantity, string outer_id, out string errMsg);
        #endregion

        #region 上架商品

        /// <summary>
        /// 上架商品API
        /// </summary>
        /// <param name="num_iid"></param>
        /// <param name="num"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        string UpItem(string num_iid, string num, out string errMsg);
        #endregion

        #region 下架商品

        /// <summary>
        /// 下架商品API
        /// </summary>
        /// <param name="num_iid"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        string DownItem(string num_iid, out string errMsg);
        #endregion
        /// <summary>
        /// Unlike the other members, this has no errMsg output and returns a string map.
        /// </summary>
        Dictionary<string, string> ItemInit(DataRow dr, string runbatch);

    }
}
