namespace RentaZo.DocConverterFramework
{
    /// <summary>
    /// A document converter of the host program, with the configuration it works with.
    /// </summary>
    public interface IDocumentConverter
    {
        DocumentConverterConfigurationBase Configuration { get; }
    }
}
