/*
 * Holds a start index, an end index and a HasSku flag.
 */
namespace TorroTor
{
    public class RowIndex
    {
        public int StartIndex;
        public int EndIndex;
        public bool HasSku;
    }
}
