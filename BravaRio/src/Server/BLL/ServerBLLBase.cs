namespace BravaRio.Server.BLL
{
    /// <summary>
    /// 服务层基类:err 保存最近一次调用 DAL 的错误信息,Err 供界面读取(为空表示成功)
    /// </summary>
    public class ServerBLLBase
    {
        protected string err = "";

        public string Err
        {
            get { return err; }
        }
    }
}
