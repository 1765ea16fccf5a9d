/*
 * Maps a FormType to the shared singleton data-access object that serves it; values without a case
 * return null, so callers must check the result.
 */
using MeldeNix.Server.DAL;


namespace MeldeNix
{
    public class FormTypeFactory
    {
        public static IPreassignedNumServerDAL GetServerBLL(FormType type)
        {
            IPreassignedNumServerDAL server = null;
            switch (type)
            {
                case FormType.ZENDAZO1_PreHandle:
                    server = PreHandlePreassignedNumDAL.Instance;
                    break;
                case FormType.ZENDAZO1_Handle:
                    server = HandlePreassignedNumDAL.Instance;
                    break;
                case FormType.ZENDAZO2_Print:
                    server = PreassignedNumDAL.Instance;
                    break;
            }
            return server;
        }
    }
}
