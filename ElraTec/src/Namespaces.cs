// Namespaces the sources import but that hold nothing this plug-in uses (bririTra is the namespace of the sync screens).
namespace bririTra { }
