namespace DortaRo
{
    /// <summary>
    /// The name the engine and most plug-ins use for EdbDataCheck. Kept empty on purpose, so the
    /// static downInfoHandler stays one and the same through both names.
    /// </summary>
    public abstract class ZendazoDataCheck : EdbDataCheck
    {
    }

    /// <summary>
    /// The name some plug-ins use for ZendazoInit (Init(map, dr), DicAdd, GetDic).
    /// </summary>
    public class EdbInit : ZendazoInit
    {
    }
}

// Namespaces the sources import but that hold nothing of their own.
namespace WFDataPlat { }
namespace DortaRo.Model { }
