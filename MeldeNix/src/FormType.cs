/*
 * Codes 1 to 3 for the ZENDAZO1 pre-handle and handle forms and the ZENDAZO2 print form.
 */
namespace MeldeNix
{
    public enum FormType
    {
        ZENDAZO1_PreHandle = 1,
        ZENDAZO1_Handle = 2,
        ZENDAZO2_Print=3
    }
}
