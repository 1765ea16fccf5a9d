/*
 * Collection of WFPWorkTable items keyed by Objname; adding a second item with an equal Objname
 * throws.
 */
using System.Collections.ObjectModel;
namespace wfp.classlibrary
{
    /// <summary>
    /// 可操作辅助模块涉及数据表
    /// </summary>
    public class WFPWorkTables : KeyedCollection<string, WFPWorkTable>
    {
        protected override string GetKeyForItem(WFPWorkTable item)
        {
            return item.Objname;
        }

    }
}
