namespace RentaZo.Common
{
    /// <summary>
    /// The kind of a tag token: &lt;a&gt;, &lt;/a&gt; or &lt;a/&gt;.
    /// </summary>
    public enum ITagType
    {
        OpenTag,
        CloseTag,
        StandAloneTag
    }

    /// <summary>
    /// One attribute of a tag: its name and value, and the settings that the filter keeps for it.
    /// </summary>
    public class Attr
    {
        public string Name;
        public string Value;
        public bool Filtered;
        public int TextHolderSegment;
    }

    /// <summary>
    /// A tag as the reader meets it and as the filter describes it.
    /// </summary>
    public class ITag
    {
        public string Name;
        public Attr[] Attributes;
        public ITagType Type;
    }
}
