// Namespaces named only in using directives: WFPCSBase.Server and WFPCSBase.Client (this library's DAL files),
// MeldeNix.Model, MeldeNix.MyControl and MeldeNix.ZendazoModel (QualeNo's print screen). Nothing in them is used.
namespace WFPCSBase.Server { }
namespace WFPCSBase.Client { }
namespace MeldeNix.Model { }
namespace MeldeNix.MyControl { }
namespace MeldeNix.ZendazoModel { }
