/*
 * Declares an empty model class with only a parameterless constructor.
 */
namespace TALVENO.MODEL
{
    public class WFPUSER_T02110Model
    {
        public WFPUSER_T02110Model()
        { }
    }
}
