// Namespaces the sources import but that hold nothing this plug-in uses (bririTra is 025's screens).
namespace bririTra { }
