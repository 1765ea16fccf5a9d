/*
 * Holds the paging and query settings of a grid as plain properties with no logic of their own:
 * page size, filter text, sort order, an out-of-stock flag, a data-fetch delegate, a row count and
 * the current page number.
 */
namespace TALVENO.Controls
{
    public class BaseGridCreator
    {
        /// <summary>
        /// Defaults to 20 rows per page; the PageSize setter stores any value, including zero or
        /// negative, without checking it.
        /// </summary>
        protected int page_size = 20;

        private bool showOutofStock = false;
        private string filter;
        private string orderby;
        /// <summary>
        /// Only stored and returned here; nothing in this class invokes it, so it stays null until
        /// GetDataEvent is set.
        /// </summary>
        private GetDataListDelegate queryEvent;
        protected int row_count = 0;
        /// <summary>
        /// Starts at 1; PageNum has no setter, so only derived classes can change it through this
        /// protected field.
        /// </summary>
        protected int page_num = 1;

        public bool ShowOutofStock
        {
            get
            {
                return this.showOutofStock;
            }

            set
            {
                this.showOutofStock = value;
            }
        }

        public int PageSize
        {
            get
            {
                return this.page_size;
            }

            set
            {
                this.page_size = value;
            }
        }

        public string Filter
        {
            get
            {
                return this.filter;
            }

            set
            {
                this.filter = value;
            }
        }

        public string OrderBy
        {
            get
            {
                return this.orderby;
            }

            set
            {
                this.orderby = value;
            }
        }

        public GetDataListDelegate GetDataEvent
        {
            get
            {
                return this.queryEvent;
            }

            set
            {
                this.queryEvent = value;
            }
        }

        public int RowCount
        {
            get
            {
                return this.row_count;
            }

            set
            {
                this.row_count = value;
            }
        }

        public int PageNum
        {
            get
            {
                return this.page_num;
            }
        }
    }
}
