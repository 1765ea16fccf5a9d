/*
 * Adds two values to the shared order-line model, a nullable SumPrice and an IsDataErr text,
 * stored as plain get/set properties with no checks.
 */
using TALVENO.MODEL;
using System;

namespace PelnoTix.MODEL
{
    /// <summary>
    /// Table:WFPUSER_T0408 订单明细
    /// </summary>
    [Serializable]
    public class WFPUSER_T0408Model : TALVENO.MODEL.WFPUSER_T0408Model
    {

        private decimal? _sumPrice;
        public decimal? SumPrice
        {
            get { return _sumPrice; }
            set { _sumPrice = value; }
        }

        private string _IsDataErr;
        public string IsDataErr
        {
            get { return _IsDataErr; }
            set { _IsDataErr = value; }
        }

     
    }
}
