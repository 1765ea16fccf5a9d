/*
 * Enumerates item states: one on-sale value and six in-stock values.
 */
namespace EldaDor_TaoBao
{
    public enum ItemOPType
    {
        /// <summary>
        /// Being first, Onsale is 0 and the default for an unset field.
        /// </summary>
        Onsale,
        instock_never_on_shelf,
        instock_regular_shelved,
        instock_sold_out,
        instock_off_shelf,
        instock_for_shelved,
        instock_violation_off_shelf
    }
}
