namespace RentaZo.DocConverters.XML
{
    public enum EntityRepresentationType
    {
        Character,	// Represented as unicode low-level character
        RentaZoTag,	// Represented as rentaZo tag
        InlineTag	// Represented as inline, not shown to the user
    }
}
