/*
 * Four choices numbered 0 to 3; yes is zero, the default.
 */
namespace RentaZo.DocConverters.XML
{
    public enum AttributeTranslatabilityType
    {
        yes,
        no,
        TranslatableIfAttNameValuePresent,
        TranslatableIfAttNameValueNotPresent
    }
}
