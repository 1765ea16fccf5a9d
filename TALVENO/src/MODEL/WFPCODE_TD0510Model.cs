/*
 * Holds two decimal values, both starting at zero, on top of the shared base fields.
 */
namespace TALVENO.MODEL
{
    /// <summary>
    /// WFPCODE_TD0510Model
    /// </summary>
    public class WFPCODE_TD0510Model:PublicBaseModel
    {
        private decimal _em0949=0;////折扣系数
        private decimal _tn0030 = 0;

        public decimal EM0949
        {
            get { return _em0949; }
            set
            {
                // Leaves the field as it is when the new value already equals it.
                if (_em0949 == value) return;
                _em0949 = value;
            }
        }

        public decimal TN0030
        {
            get { return _tn0030; }
            set
            {
                if (_tn0030 == value) return;
                _tn0030 = value;
            }
        }
    }
}
