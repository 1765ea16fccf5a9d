/*
 * Static helpers for grid totals; DataGrid_SetTotal hands the work to the grid's own addSumRow.
 */
using System.Data;
using wfp.classlibrary;

namespace wfp
{
    public class WFPDataGridSumRow
    {
        public static void DataGrid_SetTotal(WFPDataGridView dg, WFPWorkTable myWorkTable)
        {
            dg.addSumRow();
        }

        public static void DataTable_AddSum(DataTable dataTable)
        {
        }
    }
}
