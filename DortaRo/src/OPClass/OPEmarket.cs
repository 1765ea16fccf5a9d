/*
 * Calls the given method on obj over and over with Dr as its only argument. There is no delay and
 * no exit, and an exception from the call leaves the loop.
 */
using System.Windows.Forms;
using System.Web.Services.Description;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Reflection;
using System.Web.Services.Protocols;
using System.Data.SqlClient;
using System.Web;
using System.Data;
using DortaRo.Common;

namespace DortaRo.OPClass
{
    class OPEmarket
    {
        public System.Data.DataRow Dr { get; set; }

        public void Execute(object obj, System.Reflection.MethodInfo men1)
        {
            while (true)
            {
                    object[] arr = new object[] { this.Dr };
                    men1.Invoke(obj, arr);
            }
        }
    }
}
