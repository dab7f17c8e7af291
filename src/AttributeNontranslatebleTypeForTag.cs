/*
 * Three choices numbered 0 to 2; None is zero, the default.
 */
namespace RentaZo.DocConverters.XML
{
    public enum AttributeNontranslatebleTypeForTag
    {
        None,
        NonTransIfSpecified,
        NonTransIfNotSpecified,
    }
}
