// Namespaces the sources import but that hold nothing this library uses.
namespace bririTra.Model { }
namespace bririTra.bll { }
namespace bririTra.BLLCommon { }
namespace WFP_CS_WinFormControls { }
namespace wfp.client { }
namespace wfp.Controls { }
namespace wfp.Win32Api { }
namespace wfp.classlibrary.string_handler { }
namespace wfp.classlibrary.DEF_BaseClass { }
namespace WFPPublic.page { }
