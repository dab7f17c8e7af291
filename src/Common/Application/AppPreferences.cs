using System;
using System.IO;

namespace RentaZo.Common.Application
{
    /// <summary>
    /// The program's settings that the XML filter reads.
    /// </summary>
    public class AppPreferences
    {
        public static readonly AppPreferences Instance = new AppPreferences();

        private string configsPath = Path.Combine(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RentaZo"),
            "XML filter configurations");

        /// <summary>
        /// The folder where the stored filter configurations (NAME.xml) are kept.
        /// </summary>
        public string ConfigsPath
        {
            get { return configsPath; }
            set { configsPath = value; }
        }
    }
}
