/*
 * Three choices; Inherit is zero, so an unset field means Inherit.
 */
namespace RentaZo.DocConverters.XML
{
    public enum WSHandlingType
    {
        Inherit,
        Preserve,
        Normalize
    }

}
