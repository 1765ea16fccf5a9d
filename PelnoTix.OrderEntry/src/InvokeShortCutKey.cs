/*
 * Declares a void callback type whose handlers receive a single string, _tag.
 */
namespace PelnoTix
{
    public delegate void InvokeShortCutKey(string _tag);
}
