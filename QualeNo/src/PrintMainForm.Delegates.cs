using System.Windows.Forms;
using TALVENO;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using QualeNo.PrintBill;
using DevExpress.XtraReports.UI;
using System.Data.OleDb;
using TALVENO.Helper;
using System.Data.SqlClient;
using EVLENORModuleHelper;
using VelteLio.PrintTittle;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;

namespace QualeNo
{
    public partial class PrintMainForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Read once, when the type is first initialized; a later change to
        /// ZendazoPublic.loginuser is not seen here unless strUser is assigned again.
        /// </summary>
        public static string strUser = ZendazoPublic.loginuser;

        delegate void LoadData(object obj);
        delegate void SetValue(object info);
        delegate string GetTxt();

    }
}
