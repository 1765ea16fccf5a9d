/*
 * Offers a static WriteLog entry point that takes a Model and performs no action.
 */
namespace Middleware
{
    public class Logs
    {
        public static void WriteLog(Model model)
        {

        }
    }
}
