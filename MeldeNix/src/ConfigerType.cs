/*
 * Enumerates the two ZENDAZO configuration variants, numbered explicitly from 1.
 */
namespace MeldeNix
{
    public enum ConfigerType
    {
        ZENDAZO_ONE = 1,
        ZENDAZO_TWO = 2
    }
}
