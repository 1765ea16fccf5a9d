/*
 * Stores and reads DataSet caches on disk through the WFPPublic helpers. Each file name combines
 * the login user, the processed web service address and the caller's name, so caches for different
 * users and servers stay apart.
 */
using System.Data;
using wfp.classlibrary;
using WFPPublic;

namespace VelraVia
{
    public class Cache
    {
        /// <summary>
        /// 将dataset缓存到磁盘工程目录下中
        /// </summary>
        /// <param name="mySet"></param>
        /// <param name="fileName"></param>
        public static void SetCache(DataSet mySet, string fileName)
        {
            //缓存文件的名称为：登录用户名_服务器域名+端口号_请求格式

            fileName = WFPConfig.Login_Usr
                + "_" + DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl)
                + "_" + fileName;

            wfp.classlibrary.Common.WFPPublic.SetCacheDataset(mySet, fileName);
        }

        /// <summary>
        /// 获取缓存（缓存指上次从数据库中下载下来的数据）
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static DataSet GetCache(string fileName)
        {
            //其他逻辑与SetCache相同（请参考SetCache注释）
            fileName = WFPConfig.Login_Usr
                + "_" + DataCtrl.DelFileNameStr(WFPConfig.WebServiceUrl)
                + "_" + fileName;

            // GetCache must build the name exactly as SetCache does, or the file SetCache wrote
            // will not be found.
            return wfp.classlibrary.Common.WFPPublic.GetCacheDataset(fileName, 1);
        }
    }
}
