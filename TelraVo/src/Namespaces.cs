// Namespace named only in using directives of the forms (wfp.Structure); nothing in it is used.
namespace wfp.Structure { }
