/*
 * Maps delimiter entity names to character codes and back through parallel name and hex-string
 * arrays. Both lookups scan for the first match and return -1 or null on a miss.
 */
using Microsoft.VisualBasic ;

namespace RentaZo.DocConverters.XML.EntityGroupes {
    static class ISOAMSCDelimiters {
        /// <summary>
        /// For example, "lceil" holds "2308", which parses to 8968.
        /// </summary>
        public static int getEntity(string name) {
            for (int i = 0; i < names.Length; i++)
                if (names[i] == name)
                    return short.Parse(values[i], System.Globalization.NumberStyles.HexNumber);
            return -1;
        }

        public static string getEntity(int Value) {
            string charValue = Microsoft.VisualBasic.Conversion.Hex(Value);
            for (int i = 0; i < values.Length; i++)
                if (values[i] == charValue)
                    return names[i];
            return null;
        }

        static private string[] names = new string[] { "dlcorn", "drcorn", "lceil", "lfloor", "lpargt", "rceil", "rfloor", "rpargt", "ulcorn", "urcorn" };
        static private string[] values = new string[] { "231E", "231F", "2308", "230A", "29A0", "2309", "230B", "2994", "231C", "231D" };
    }
}
