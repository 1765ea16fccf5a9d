/*
 * Declares FormWork's nested helper types: an enum naming edge and corner pointer positions plus a
 * drag state, and two delegate signatures taking controls, one of them with a DataTable.
 */
using System.Data;
using System.Windows.Forms;

namespace wfp
{
    public partial class FormWork : WFPPublic.Base_Control.FormBase
    {
        private enum EnumMousePointPosition
        {
            MouseSizeNone = 0,
            MouseSizeRight = 1,
            MouseSizeLeft = 2,
            MouseSizeBottom = 3,
            MouseSizeTop = 4,
            MouseSizeTopLeft = 5,
            MouseSizeTopRight = 6,
            MouseSizeBottomLeft = 7,
            MouseSizeBottomRight = 8,
            MouseDrag = 9
        }

        public delegate void controladd(Control conp, Control cons);

        private delegate void ctrlCode(Control appCtrl, DataTable dtcode);
    }
}
