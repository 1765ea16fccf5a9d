namespace MeldeNix
{
    using System;

    public class ExpressFactory
    {

        public static IExpressPreassigned GetTrackingNums(ExpressType expressType)
        {
            IExpressPreassigned expressPreassigned = null;
            try
            {
                string relName = "Zendazo_" + expressType.ToString() + "_PreassignedNum." +expressType.ToString()+ "PreassignedNum";
                expressPreassigned = (IExpressPreassigned)ReflectObject.CreateOrThrow(relName, true);
               
            }
            catch (Exception err)
            {
                LogManager.WriteErrLog(AppConfiger.LogsDir + "\\" + expressType.ToString() + "\\", "异常", err.Message);
            }
           return expressPreassigned;
        }
    }
}
