using System.Data;
using System.Windows.Forms;

namespace PelnoTix
{
    public partial class PosOrder
    {
        /// <summary>
        /// 热键:按下的键值与购物车的快捷键设置(键值)相同时,执行该行的功能说明(挂单、取单、删除行……)
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            DataSet ds = posShoppingCar1.ShortCutSetting;
            if (ds != null && ds.Tables.Contains("快捷键设置") && ds.Tables["快捷键设置"].Columns.Contains("键值"))
            {
                foreach (DataRow dr in ds.Tables["快捷键设置"].Rows)
                {
                    if (dr["键值"].ToString() == ((int)keyData).ToString())
                    {
                        if (MyInvokeShortCutKey == null)
                        {
                            MyInvokeShortCutKey = posShoppingCar1.InVokeMyShortCut;
                        }
                        MyInvokeShortCutKey(dr["功能说明"].ToString());
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
