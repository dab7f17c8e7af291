/*
 * Maps ordinary-symbol entity names to character codes and back through parallel name and
 * hex-string arrays. Both lookups are linear scans that return the first match, or -1 or null.
 */
using Microsoft.VisualBasic ;

namespace RentaZo.DocConverters.XML.EntityGroupes {
    static class ISOAMSOOrdinary {
        /// <summary>
        /// For example, "ang" holds "2220", which parses to 8736, the same code HTMLSpecial gives
        /// "ang".
        /// </summary>
        public static int getEntity(string name) {
            for (int i = 0; i < names.Length; i++)
                if (names[i] == name)
                    return int.Parse(values[i], System.Globalization.NumberStyles.HexNumber);
            return -1;
        }

        public static string getEntity(int Value) {
            string charValue = Microsoft.VisualBasic.Conversion.Hex(Value);
            for (int i = 0; i < values.Length; i++)
                if (values[i].TrimStart('0') == charValue)
                    return names[i];
            return null;
        }

        static private string[] names = new string[] { "ang", "angmsd", "beth", "bprime", "comp", "daleth", "ell", "empty", "gimel", "inodot", "jnodot", "nexist", "oS", "planck", "real", "sbsol", "vprime", "weierp" };
        static private string[] values = new string[] { "2220", "2221", "2136", "2035", "2201", "2138", "2113", "2205", "2137", "0131", "0006A", "2204", "24C8", "210F", "211C", "FE68", "2032", "2118" };
    }
}
