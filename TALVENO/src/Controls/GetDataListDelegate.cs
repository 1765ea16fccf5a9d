using System.Data;

namespace TALVENO.Controls
{
    /// <summary>
    /// 分页取数:每页条数、页号、是否显示无库存
    /// </summary>
    public delegate DataTable GetDataListDelegate(int page_size, int page_num, bool showOutofStock);
}
