/*
 * Plays the host program's part for the XML filter configurator: the dialogs, the converter
 * options page and the stored formats, one command each. The formats live in
 * AppPreferences.Instance.ConfigsPath.
 */
using System;
using System.IO;
using System.Windows.Forms;
using RentaZo.Common.Application;
using RentaZo.DocConverterFramework;
using RentaZo.DocConverters.XML;

namespace RentaZo.Example
{
    /// <summary>
    /// The host's converter, working with one stored format.
    /// </summary>
    class StoredFormatConverter : IDocumentConverter
    {
        /// <summary>
        /// The stored format that this converter hands out; it is set once by the constructor and
        /// never replaced.
        /// </summary>
        private DocumentConverterConfigurationBase configuration;

        public StoredFormatConverter(DocumentConverterConfigurationBase configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>
        /// Returns the same instance given to the constructor, so the options page reads the stored
        /// format itself.
        /// </summary>
        public DocumentConverterConfigurationBase Configuration
        {
            get { return configuration; }
        }
    }

    static class Program
    {
        /// <summary>
        /// The text ends with "Stored formats: " so that the error path can append the
        /// configurations folder right after it.
        /// </summary>
        const string Usage = @"usage: XmlFormatsExample COMMAND
  new                  create a new format
  edit NAME            edit the format NAME (a new one if there is none)
  options NAME [FILE]  the converter options page for the format NAME, with the options in FILE
  list                 list the stored formats and their associated DTDs
  delete NAME          delete the format NAME
  export NAME PATH     export the format NAME to PATH
  import PATH          import a format (.xml, .mxf, .mxbf)
  migrate              migrate the legacy formats, then list
Stored formats: ";

        /// <summary>
        /// Windows Forms dialogs are run on a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            string command = args.Length > 0 ? args[0] : "";
            // This is the number of arguments after the command. With no arguments at all, command
            // is "" and count is -1, which no branch accepts, so the usage text is shown.
            int count = args.Length - 1;

            if (command == "new" && count == 0)
                new CreateNewFormatDialod().ShowDialog();
            else if (command == "edit" && count == 1)
                new XmlFilterConfiguratForm(args[1]).ShowDialog();
            else if (command == "options" && (count == 1 || count == 2))
                return ShowOptions(args[1], count == 2 ? args[2] : null);
            else if (command == "list" && count == 0)
                List();
            else if (command == "delete" && count == 1)
                XmlFilterConfiguration_v2.DeleteConfiguration(args[1]);
            else if (command == "export" && count == 2)
                Console.WriteLine(XmlFilterConfiguration_v2.ExportConfiguration(args[1], args[2]));
            else if (command == "import" && count == 1)
                Console.WriteLine(XmlFilterConfiguration_v2.ImportConfiguration(args[1]));
            else if (command == "migrate" && count == 0)
            {
                XmlFilterConfiguration_v2.Migrate();
                // Listing after migrating shows which formats now exist.
                List();
            }
            else
            {
                // Exit code 2 means a wrong command line, 1 means an unknown format name in
                // options, and 0 means everything else.
                Console.Error.WriteLine(Usage + AppPreferences.Instance.ConfigsPath);
                return 2;
            }
            return 0;
        }

        static void List()
        {
            // Prints one line per format, as name, tab, DTD name.
            foreach (XmlFilterConfiguration_v2 config in XmlFilterConfiguration_v2.GetFilterConfigurations())
                Console.WriteLine(config.Name + "\t" + config.DtdName);
        }

        static int ShowOptions(string name, string file)
        {
            // The name must match exactly, including case.
            XmlFilterConfiguration_v2 stored = XmlFilterConfiguration_v2.GetFilterConfigurations().Find(c => c.Name == name);
            if (stored == null)
            {
                Console.Error.WriteLine("No stored format named " + name);
                return 1;
            }

            // The page starts from a fresh empty configuration, and the stored format arrives only
            // through the converter on the next line.
            XMLConfiguratorControl_v2 page = new XMLConfiguratorControl_v2(new XmlFilterConfiguration_v2());
            page.LoadOptionsFromConverter(new StoredFormatConverter(stored));
            // The file's options are loaded after the converter's.
            if (file != null)
                page.LoadOptionsFromFile(File.ReadAllText(file));

            Form form = new Form();
            form.Text = "Converter options";
            // Sizing the client area to the page makes the page fill the form.
            form.ClientSize = page.Size;
            form.Controls.Add(page);
            form.ShowDialog();

            // This prints the options in the form that LoadOptionsFromFile accepts, so the output
            // can be saved and passed back as FILE.
            Console.WriteLine(page.SaveOptionsToFile());
            // The path is picked first, because AutomaticSelectedPath is read after this call.
            page.SetAutomaticSelecetdPath();
            Console.WriteLine(page.AutomaticSelectedPath);
            return 0;
        }
    }
}
