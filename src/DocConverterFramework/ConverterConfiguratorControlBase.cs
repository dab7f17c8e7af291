using System.Windows.Forms;

namespace RentaZo.DocConverterFramework
{
    /// <summary>
    /// The options page of a converter, as the host program shows and uses it.
    /// </summary>
    public abstract class ConverterConfiguratorControlBase : UserControl
    {
        public abstract void LoadOptionsFromConverter(IDocumentConverter documentConverter);

        /// <param name="configstring">The options as SaveOptionsToFile gave them.</param>
        public abstract void LoadOptionsFromFile(string configstring);

        public abstract string SaveOptionsToFile();

        /// <summary>
        /// The path of the stored options that the page picked by itself, or null.
        /// </summary>
        public abstract string AutomaticSelectedPath { get; }
    }
}
