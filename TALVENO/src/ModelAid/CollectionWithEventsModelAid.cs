using System.Collections;

namespace TALVENO.ModelAid
{
    /// <summary>
    /// 强类型集合的基类(Count、Clear、RemoveAt、枚举由CollectionBase提供)
    /// </summary>
    public class CollectionWithEventsModelAid : CollectionBase
    {
    }
}
