/*
 * Enumerates the supported express carriers as codes 1 to 11, numbered explicitly.
 */
namespace MeldeNix
{
    public enum ExpressType
    {
        EMS = 1,
        SF = 2,
        JD = 3,
        YD = 4,
        ZJS = 5,
        YTO = 6,
        HTKY= 7,
        ST= 8,
        ZTO=9,
        TTKDEX=10,
        YZ=11
    }
}
