// Namespaces the sources import but that hold nothing this plug-in uses.
namespace DortaRo.Tools { }
namespace DortaRo.Common.DBMethod { }
namespace Top.Api.Util { }
namespace Top.Api.DataType { }
