/*
 * Creates the carrier-specific IExpressPreassigned for an ExpressType by looking up a fully
 * qualified type name and instantiating it through reflection. Any failure is logged under that
 * carrier's log folder and null is returned instead.
 */
namespace MeldeNix
{
    using System;
    using System.Collections.Generic;

    public class ExpressFactory
    {
        /// <summary>
        /// 快递公司对应的预分单类(程序集名即命名空间名, 如 CalteNix.dll 中的 CalteNix.EMSPreassignedNum)
        /// </summary>
        private static readonly Dictionary<ExpressType, string> typeNames = new Dictionary<ExpressType, string>
        {
            { ExpressType.EMS, "CalteNix.EMSPreassignedNum" },
            { ExpressType.SF, "BeldeTec.SFPreassignedNum" },
            { ExpressType.JD, "VelsaLio.JDPreassignedNum" },
            { ExpressType.YD, "BelsaRa.YDPreassignedNum" },
            { ExpressType.ZJS, "BelteRex.ZJSPreassignedNum" },
            { ExpressType.YTO, "LorsaTia.YTOPreassignedNum" },
            { ExpressType.HTKY, "GallaRa.HTKYPreassignedNum" },
            { ExpressType.ST, "RalviTo.STPreassignedNum" },
            { ExpressType.ZTO, "QuariRia.ZTOPreassignedNum" },
            { ExpressType.TTKDEX, "DraraVan.TTKDEXPreassignedNum" },
            { ExpressType.YZ, "WelteRio.YZPreassignedNum" }
        };

        public static IExpressPreassigned GetTrackingNums(ExpressType expressType)
        {
            IExpressPreassigned expressPreassigned = null;
            try
            {
                // An ExpressType missing from the table throws KeyNotFoundException here, which
                // the catch absorbs, so callers must handle a null result.
                string relName = typeNames[expressType];
                // An object that does not implement IExpressPreassigned fails this cast and is
                // handled the same way.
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
