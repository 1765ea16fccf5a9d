/*
 * Holds process-wide results in static members: two counters and two DataTables that any code can
 * read or replace, shared by every caller.
 */
using System.Data;

namespace MeldeNix
{
    public class PreassignedNumResult
    {
        private static int _SuccessCount = 0;
        private static int _SubSuccessCount = 0;
        public static int SuccessCount
        {
            get { return _SuccessCount; }
            set { _SuccessCount = value; }
        }
        public static int SubSuccessCount
        {
            get { return _SubSuccessCount; }
            set { _SubSuccessCount = value; }
        }
        /// <summary>
        /// Starts as an empty table with no columns; the setter swaps the whole table, so readers
        /// holding the old reference keep seeing the old one.
        /// </summary>
        private static DataTable _ResultTable = new DataTable();
        public static DataTable ResultTable
        {
            get { return _ResultTable; }
            set { _ResultTable = value; }
        }

        private static DataTable _OrderTable = new DataTable();
        public static DataTable OrderTable
        {
            get { return _OrderTable; }
            set { _OrderTable = value; }
        }
    }
}
