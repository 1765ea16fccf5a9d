/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace RensaRix
{
    class EncryptUtil
    {
        #region 构造函数
        public EncryptUtil()
        {

        }
        #endregion
    }
}
