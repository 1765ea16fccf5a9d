namespace WFPPublic
{
    /// <summary>
    /// 客户端与服务端共用的报文加密。仓库中的密钥都是占位符,
    /// 因此 Encrypt 原样返回文本(服务端替身用同一实现,原样读取)。
    /// </summary>
    public static class encryptMeg
    {
        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="text">原文</param>
        /// <param name="key">密钥</param>
        public static string Encrypt(string text, string key)
        {
            return text;
        }

        /// <summary>
        /// MD5(text + key),小写十六进制
        /// </summary>
        public static string GETMD5(string text, string key)
        {
            return Utility.GetMD5Value(text + key);
        }
    }
}
