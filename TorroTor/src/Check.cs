/*
 * Asks Token for an access token under a per-appKey file name and returns, also through errmsg, an
 * error message when the token or member id is empty, else an empty string.
 */
using System.Windows.Forms;
namespace TorroTor
{
    class Check
    {
        public static string CheckRight(string appKey, string secretKey, string refreshToken,out string errmsg)
        {
            string outMemberId = "";
            Token.FileName = string.Format("{0}\\CheckRight_ALiBaBa[{1}]", Application.StartupPath, appKey);
            string accessToken = Token.GetAccessToken(appKey, secretKey, refreshToken, out outMemberId);

            if (string.IsNullOrEmpty(accessToken) || string.IsNullOrEmpty(outMemberId))
                errmsg = "授权码填写错误";
            else errmsg = "";
            return errmsg;
        }
    }
}
