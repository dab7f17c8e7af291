/*
 * Three choices, None, Content and ContentAndSibling, numbered 0 to 2.
 */
using System.Xml.Serialization;
using RentaZo.DocConverters.XML;

namespace RentaZo.DocConverters.XML
{
    public enum AttributeContextCommentType
    {
        None,
        Content,
        ContentAndSibling
    }
}
