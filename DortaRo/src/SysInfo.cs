/*
 * Holds a process-wide version string, set to "0" at startup.
 */
namespace DortaRo {
    public static class SysInfo {
        public static string Version = "0";
    }
}
