/*
 * Maps arrow entity names to character codes and back. Codes are stored as hexadecimal strings in
 * an array parallel to names. Name lookup parses the matched hex string. Code lookup turns the
 * code into hex text with Conversion.Hex and compares strings exactly.
 */
using Microsoft.VisualBasic ;

namespace RentaZo.DocConverters.XML.EntityGroupes {
    static class ISOAMSAArrows {
        /// <summary>
        /// Case-sensitive scan. For example, "dArr" is at index 2, holds "21D3" and parses to 8659.
        /// An unknown name gives -1.
        /// </summary>
        public static int getEntity(string name) {
            for (int i = 0; i < names.Length; i++)
                if (names[i] == name)
                    return short.Parse(values[i], System.Globalization.NumberStyles.HexNumber);
            return -1;
        }

        /// <summary>
        /// Conversion.Hex gives uppercase digits with no leading zeros, so 8596 becomes "2194".
        /// That first matches index 15, "harr". xhArr and xharr also hold "2194", so they are found
        /// only by name.
        /// </summary>
        public static string getEntity(int Value) {
            string charValue = Microsoft.VisualBasic.Conversion.Hex(Value);
            for (int i = 0; i < values.Length; i++)
                if (values[i] == charValue)
                    return names[i];
            return null;
        }

        static private string[] names = new string[] {"cularr", "curarr", "dArr", "darr2", "dharl", "dharr", "lAarr", "Larr", "larr2", "larrhk", "larrlp", "larrtl", "lhard", "lharu", "hArr", "harr", "lrarr2", "rlarr2", "harrw", "rlhar2", "lrhar2", "lsh", "map", "mumap", "nearr", "nlArr", "nlarr", "nhArr", "nharr", "nrarr", "nrArr", "nwarr", "olarr", "orarr", "rAarr", "Rarr", "rarr2", "rarrhk", "rarrlp", "rarrtl", "rarrw", "rhard", "rharu", "rsh", "drarr", "dlarr", "uArr", "uarr2", "vArr", "varr", "uharl", "uharr", "xlArr", "xhArr", "xharr", "xrArr"};
        static private string[] values = new string[] { "21B6", "21B7", "21D3", "21CA", "21C3", "21C2", "21DA", "219E", "21C7", "21A9", "21AB", "21A2", "21BD", "21BC", "21D4", "2194", "21C6", "21C4", "21AD", "21CC", "21CB", "21B0", "21A6", "22B8", "2197", "21CD", "219A", "21CE", "21AE", "219B", "21CF", "2196", "21BA", "21BB", "21DB", "21A0", "21C9", "21AA", "21AC", "21A3", "219D", "21C1", "21C0", "21B1", "2198", "2199", "21D1", "21C8", "21D5", "2195", "21BF", "21BE", "21D0", "2194", "2194", "21D2" };
    }
}
