/*
 * Rebuilds the settings INI file from scratch. Write first reads the per-tab split positions,
 * picture flags and form size already stored. It then deletes the file, recreates it empty and
 * writes four sections of names and captions. For each tab it also writes back the saved values,
 * or the defaults 0.800 and False. The reads must come before the delete, or the stored values are
 * lost.
 */
using System.IO;
using System.Collections.Generic;

namespace VelraVia.Commons
{
    public class File2INI
    {
        public static void Write()
        {
            string path = BaseConfiger.SettingFilePath;
            // When the file is missing, all saved values stay empty, so every tab setting takes
            // its default and MOrderFormSize is written empty.
            bool isExits = File.Exists(path);
            string key1 = string.Empty;
            string key2 = string.Empty;
            string key3 = string.Empty;
            string key4 = string.Empty;
            string key5 = string.Empty;
            string key6 = string.Empty;
            string key7 = string.Empty;
            string key8 = string.Empty;
            string key9 = string.Empty;
            string key10 = string.Empty;
            string key11 = string.Empty;
            string key12 = string.Empty;
            string key13 = string.Empty;
            if (isExits)
            {
                // key1 to key8 hold OrderPotion and DetailPotion for each tab, key9 holds the
                // approval form size, and key10 to key13 hold each tab's IsShowPic flag.
                key1 = IniUtility.Read("ApprovalTabPage", "OrderPotion", BaseConfiger.SettingFilePath);
                key2 = IniUtility.Read("ApprovalTabPage", "DetailPotion", BaseConfiger.SettingFilePath);
                key3 = IniUtility.Read("ApprovaledTabPage", "OrderPotion", BaseConfiger.SettingFilePath);
                key4 = IniUtility.Read("ApprovaledTabPage", "DetailPotion", BaseConfiger.SettingFilePath);
                key5 = IniUtility.Read("InterceptTabPage", "OrderPotion", BaseConfiger.SettingFilePath);
                key6 = IniUtility.Read("InterceptTabPage", "DetailPotion", BaseConfiger.SettingFilePath);
                key7 = IniUtility.Read("NonPaymentTabPage", "OrderPotion", BaseConfiger.SettingFilePath);
                key8 = IniUtility.Read("NonPaymentTabPage", "DetailPotion", BaseConfiger.SettingFilePath);
                key9 = IniUtility.Read("Approval", "MOrderFormSize", BaseConfiger.SettingFilePath);
                key10 = IniUtility.Read("ApprovalTabPage", "IsShowPic", BaseConfiger.SettingFilePath);
                key11 = IniUtility.Read("ApprovaledTabPage", "IsShowPic", BaseConfiger.SettingFilePath);
                key12 = IniUtility.Read("InterceptTabPage", "IsShowPic", BaseConfiger.SettingFilePath);
                key13 = IniUtility.Read("NonPaymentTabPage", "IsShowPic", BaseConfiger.SettingFilePath);

                // Deleting the file also drops any other sections and keys it held; only what this
                // method writes afterwards remains.
                System.IO.File.Delete(path);
            }
            // The user directory is created first because File.Create does not create missing
            // folders.
            if (!Directory.Exists(BaseConfiger.UserDir))
                Directory.CreateDirectory(BaseConfiger.UserDir);
            // The stream returned by File.Create is closed at once so that the file is not held
            // open during the INI writes.
            File.Create(path).Close();
            Dictionary<string, string> dic;
            // Keys are the names listed here and values are their captions, for example
            // lue_storage to 仓库, all written under the APPROVAL section.
            dic = new Dictionary<string, string>() { 
                { "lue_datetype","日期类型"},
                { "dateEdit_start","开始日期"},
                { "dateEdit_end","结束日期"},
                { "txt_resultcount","显示条数"},
                { "lue_storage","仓库"},
                { "lue_handlestate","处理状态"},
                { "lue_paystate","付款状态"},
                { "lue_exceptionstate","异常状态"},
                { "lue_sendstate","发货状态"},
                { "lue_ordertype","订单类型"},
                { "chk_shops","店铺名称"},
                { "lue_channel","订单渠道"},
                { "lue_expressage","快递"},
                { "lue_cashondelivery","是否货到付款"},
                { "lue_conditions1","条件1"},
                { "lue_predicate1","谓词1"},
                { "txt_key1","关键字1"},
                { "lue_or","异或状态"},
                { "lue_conditions2","条件2"},
                { "lue_predicate2","谓词2"},
                { "txt_key2","关键字2"},
                { "lue_hangupstate","是否挂起"},
                { "lue_lockedstate","显示锁定"},
                { "lue_terminaltype","终端类型"}
            };
            foreach (KeyValuePair<string, string> item in dic)
            {
                IniUtility.Write("APPROVAL", item.Key, item.Value, path);
            }
            // An empty saved value falls back to 0.800; otherwise the stored value is written back
            // unchanged.
            if (string.IsNullOrEmpty(key1))
                IniUtility.Write("ApprovalTabPage", "OrderPotion", "0.800", path);
            else
                IniUtility.Write("ApprovalTabPage", "OrderPotion", key1, path);
            if (string.IsNullOrEmpty(key2))
                IniUtility.Write("ApprovalTabPage", "DetailPotion", "0.800", path);
            else
                IniUtility.Write("ApprovalTabPage", "DetailPotion", key2, path);
            // IsShowPic defaults to False. These writes use BaseConfiger.SettingFilePath again
            // instead of path, which was read from it at the start.
            if (string.IsNullOrEmpty(key10))
                IniUtility.Write("ApprovalTabPage", "IsShowPic", "False", BaseConfiger.SettingFilePath);
            else
                IniUtility.Write("ApprovalTabPage", "IsShowPic", key10, BaseConfiger.SettingFilePath);

            // This is the set for the APPROVALED section. Its names carry a 2 suffix or later
            // numbers, such as lue_conditions3, so they differ from the first set.
            dic = new Dictionary<string, string> {
                { "lue_datetype2","日期类型"},
                { "dateEdit_start2","开始日期"},
                { "dateEdit_end2","结束日期"},
                { "txt_resultcount2","显示条数"},
                { "lue_storage2","仓库"},
                { "lue_printstate","打印状态"},
                { "lue_paystate2","付款状态"},
                { "lue_sendstate2","发货状态"},
                { "lue_ordertype2","订单类型"},
                { "chk_shops2","店铺名称"},
                { "lue_channel2","订单渠道"},
                { "lue_expressage2","快递"},
                { "lue_cashondelivery2","是否货到付款"},
                { "lue_conditions3","条件1"},
                { "lue_predicate3","谓词1"},
                { "txt_key3","关键字1"},
                { "lue_or2","异或状态"},
                { "lue_conditions4","条件2"},
                { "lue_predicate4","谓词2"},
                { "txt_key4","关键字2"},
                { "lue_hangupstate2","是否挂起"},
                { "lue_lockedstate2","显示锁定"},
                { "lue_terminaltype2","终端类型"}
             };
            foreach (KeyValuePair<string, string> item in dic)
            {
                IniUtility.Write("APPROVALED", item.Key, item.Value, path);
            }
            // The APPROVALED tab uses the same fallback rule as the approval tab.
            if (string.IsNullOrEmpty(key3))
                IniUtility.Write("ApprovaledTabPage", "OrderPotion", "0.800", path);
            else
                IniUtility.Write("ApprovaledTabPage", "OrderPotion", key3, path);
            if (string.IsNullOrEmpty(key4))
                IniUtility.Write("ApprovaledTabPage", "DetailPotion", "0.800", path);
            else
                IniUtility.Write("ApprovaledTabPage", "DetailPotion", key4, path);
            if (string.IsNullOrEmpty(key11))
                IniUtility.Write("ApprovaledTabPage", "IsShowPic", "False", BaseConfiger.SettingFilePath);
            else
                IniUtility.Write("ApprovaledTabPage", "IsShowPic", key11, BaseConfiger.SettingFilePath);

            // The INTERCEPT section has a shorter list built with Add, which throws on a repeated
            // key.
            dic = new Dictionary<string, string>();
            dic.Add("lue_datetype3", "日期类型");
            dic.Add("dateEdit_start3", "开始日期");
            dic.Add("dateEdit_end3", "结束日期");
            dic.Add("lue_conditions5", "条件1");
            dic.Add("lue_predicate5", "谓词1");
            dic.Add("txt_key5", "关键字1");
            dic.Add("lue_hangupstate3", "挂起状态");

            foreach (KeyValuePair<string, string> item in dic)
            {
                IniUtility.Write("INTERCEPT", item.Key, item.Value, path);
            }
            if (string.IsNullOrEmpty(key5))
                IniUtility.Write("InterceptTabPage", "OrderPotion", "0.800", path);
            else
                IniUtility.Write("InterceptTabPage", "OrderPotion", key5, path);
            if (string.IsNullOrEmpty(key6))
                IniUtility.Write("InterceptTabPage", "DetailPotion", "0.800", path);
            else
                IniUtility.Write("InterceptTabPage", "DetailPotion", key6, path);
            if (string.IsNullOrEmpty(key12))
                IniUtility.Write("InterceptTabPage", "IsShowPic", "False", BaseConfiger.SettingFilePath);
            else
                IniUtility.Write("InterceptTabPage", "IsShowPic", key12, BaseConfiger.SettingFilePath);

            // The NON_Payment set is like the approval set without the send-state and
            // cash-on-delivery entries, and it adds lue_CommitState.
            dic = new Dictionary<string, string> {
                { "lue_datetype4","日期类型"},
                { "dateEdit_start4","开始日期"},
                { "dateEdit_end4","结束日期"},
                { "txt_resultcount4","显示条数"},
                { "lue_storage4","仓库"},
                { "lue_handlestate4","处理状态"},
                { "lue_paystate4","付款状态"},
                { "lue_exceptionstate4","异常状态"},
                { "lue_ordertype4","订单类型"},
                { "chk_shops4","店铺名称"},
                { "lue_channel4","订单渠道"},
                { "lue_expressage4","快递"},
                { "lue_conditions7","条件1"},
                { "lue_predicate7","谓词1"},
                { "txt_key7","关键字1"},
                { "lue_or3","异或状态"},
                { "lue_conditions8","条件2"},
                { "lue_predicate8","谓词2"},
                { "txt_key8","关键字2"},
                { "lue_hangupstate4","是否挂起"},
                { "lue_lockedstate4","显示锁定"},
                { "lue_terminaltype4","终端类型"},
                { "lue_CommitState","提交状态"}
            };
            foreach (KeyValuePair<string, string> item in dic)
            {
                IniUtility.Write("NON_Payment", item.Key, item.Value, path);
            }
            if (string.IsNullOrEmpty(key7))
                IniUtility.Write("NonPaymentTabPage", "OrderPotion", "0.800", path);
            else
                IniUtility.Write("NonPaymentTabPage", "OrderPotion", key7, path);
            if (string.IsNullOrEmpty(key8))
                IniUtility.Write("NonPaymentTabPage", "DetailPotion", "0.800", path);
            else
                IniUtility.Write("NonPaymentTabPage", "DetailPotion", key8, path);
            if (string.IsNullOrEmpty(key13))
                IniUtility.Write("NonPaymentTabPage", "IsShowPic", "False", BaseConfiger.SettingFilePath);
            else
                IniUtility.Write("NonPaymentTabPage", "IsShowPic", key13, BaseConfiger.SettingFilePath);

            // The selected tab name is always reset to the fixed caption 待审核, whatever was stored
            // before.
            IniUtility.Write("TabPage", "TabName", "待审核", path);
            // MOrderFormSize has no default, so when the file was missing or the value was empty,
            // an empty value is written.
            IniUtility.Write("Approval", "MOrderFormSize", key9, BaseConfiger.SettingFilePath);
        }
    }
}
