/*
 * Carries a parameter string and an order ID, each starting empty.
 */
namespace WareHouse.JingDong
{
    class JDParameter
    {
       public string ParameterStr=string.Empty;
       public string OrderID = string.Empty;
    }
}
