/*
 * Stores the caller's T0404 model in a private field, replacing the default instance made by the
 * field initializer.
 */
using PelnoTix.MODEL;
using PelnoTix.Localhost.DAL;

namespace PelnoTix.Localhost.BLL
{
    public class WFPUSER_T1301LocalhostBLL : TALVENO.Localhost.BLL.WFPUSER_T1301LocalhostBLL
    {
        private TALVENO.MODEL.WFPUSER_T0404Model modelt0404 = new TALVENO.MODEL.WFPUSER_T0404Model();

        public WFPUSER_T1301LocalhostBLL(TALVENO.MODEL.WFPUSER_T0404Model _modelt0404)
        {
            modelt0404 = _modelt0404;
        }

    }
}
