/*
 * Translates between entity names and numeric character codes using two parallel arrays, where
 * names[i] pairs with the hex text in values[i]. The string overload searches the names and parses
 * the paired hex text. The int overload renders the code as hex and searches the values. Both scan
 * linearly and stop at the first match.
 */
using System;
using Microsoft.VisualBasic;

namespace RentaZo.DocConverters.XML.EntityGroupes
{
    internal static class ISONUM
    {
        // Methods
        public static int getEntity(string name)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == name)
                {
                    // HexNumber reads the stored text as base 16, so "amp" finds "00026" and
                    // returns 38.
                    return Int32.Parse(values[i], System.Globalization.NumberStyles.HexNumber);
                }
            }
            return -1;
        }

        public static string getEntity(int Value)
        {
            string charValue = Conversion.Hex(Value);
            for (int i = 0; i < values.Length; i++)
            {
                // Conversion.Hex gives uppercase digits with no leading zeros, so the stored
                // padding is trimmed first: 38 becomes "26", which equals "00026" trimmed. Because
                // frac12 and half both hold 000BD, the code 189 returns frac12, the earlier entry.
                if (values[i].TrimStart('0') == charValue)
                {
                    return names[i];
                }
            }
            return null;
        }

        private static string[] names = new string[] { "amp", "apos", "ast", "brvbar", "bsol", "cent", "colon", "comma", "commat", "copy", "curren", "darr", "deg", "divide", "dollar", "equals", "excl", "frac12", "frac14", "frac18", "frac34", "frac38", "frac58", "frac78", "gt", "half", "horbar", "hyphen", "iexcl", "iquest", "laquo", "larr", "lcub", "ldquo", "lowbar", "lpar", "lsqb", "lsquo", "lt", "micro", "middot", "nbsp", "not", "num", "ohm", "ordf", "ordm", "para", "percnt", "period", "plus", "plusmn", "pound", "quest", "quot", "raquo", "rarr", "rcub", "rdquo", "reg", "rpar", "rsqb", "rsquo", "sect", "semi", "shy", "sol", "sung", "sup1", "sup2", "sup3", "times", "trade", "uarr", "verbar", "yen" };
        private static string[] values = new string[] { "00026", "00027", "0002A", "000A6", "0005C", "000A2", "0003A", "0002C", "00040", "000A9", "000A4", "02193", "000B0", "000F7", "00024", "0003D", "00021", "000BD", "000BC", "0215B", "000BE", "0215C", "0215D", "0215E", "0003E", "000BD", "02015", "02010", "000A1", "000BF", "000AB", "02190", "0007B", "0201C", "0005F", "00028", "0005B", "02018", "0003C", "000B5", "000B7", "000A0", "000AC", "00023", "02126", "000AA", "000BA", "000B6", "00025", "0002E", "0002B", "000B1", "000A3", "0003F", "00022", "000BB", "02192", "0007D", "0201D", "000AE", "00029", "0005D", "02019", "000A7", "0003B", "000AD", "0002F", "0266A", "000B9", "000B2", "000B3", "000D7", "02122", "02191", "0007C", "000A5" };
    }
}
