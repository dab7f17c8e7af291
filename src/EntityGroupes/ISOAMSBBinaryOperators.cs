/*
 * Maps binary-operator entity names to character codes and back. Codes are stored as hexadecimal
 * text in an array aligned by index with names. getEntity(string) finds the name and parses its
 * hex entry. getEntity(int) formats the code with Conversion.Hex and looks for the same text. Both
 * lookups return the first match, or -1 or null.
 */
using Microsoft.VisualBasic ;

namespace RentaZo.DocConverters.XML.EntityGroupes {
    static class ISOAMSBBinaryOperators {
        /// <summary>
        /// Ordinal, case-sensitive matching keeps "Dagger" ("2021") apart from "dagger" ("2020").
        /// For example, "sdot" holds "22C5", which parses to 8901.
        /// </summary>
        public static int getEntity(string name) {
            for (int i = 0; i < names.Length; i++)
                if (names[i] == name)
                    return int.Parse(values[i], System.Globalization.NumberStyles.HexNumber);
            return -1;
        }

        /// <summary>
        /// The lowest index wins among names that share a code. 8857 formats as "2299", which
        /// matches "odot" before "xodot". The same holds for oplus/xoplus, otimes/xotime,
        /// sqcup/xsqcup and uplus/xuplus.
        /// </summary>
        public static string getEntity(int Value) {
            string charValue = Microsoft.VisualBasic.Conversion.Hex(Value);
            for (int i = 0; i < values.Length; i++)
                if (values[i] == charValue)
                    return names[i];
            return null;
        }

        /// <summary>
        /// Position matters: each name's code sits at the same index in values, so inserting or
        /// removing an entry must touch both arrays together.
        /// </summary>
        static private string[] names = new string[] { "ac", "acE", "amalg", "barvee", "Barwed", "barwed", "bsolb", "Cap", "capand", "capbrcup", "capcap", "capcup", "capdot", "caps", "ccaps", "ccups", "ccupssm", "coprod", "Cup", "cupbrcap", "cupcap", "cupcup", "cupdot", "cupor", "cups", "cuvee", "cuwed", "Dagger", "dagger", "diam", "divonx", "eplus", "hercon", "intcal", "iprod", "loplus", "lotimes", "lthree", "ltimes", "midast", "minusb", "minusd", "minusdu", "ncap", "ncup", "oast", "ocir", "odash", "odiv", "odot", "odsold", "ofcir", "ogt", "ohbar", "olcir", "olt", "omid", "ominus", "opar", "operp", "oplus", "osol", "Otimes", "otimes", "otimesas", "ovbar", "plusacir", "plusb", "pluscir", "plusdo", "plusdu", "pluse", "plussim", "plustwo", "race", "roplus", "rotimes", "rthree", "rtimes", "sdot", "sdotb", "setmn", "simplus", "smashp", "solb", "sqcap", "sqcaps", "sqcup", "sqcups", "ssetmn", "sstarf", "subdot", "sum", "supdot", "timesb", "timesbar", "timesd", "tridot", "triminus", "triplus", "trisb", "tritime", "uplus", "veebar", "wedbar", "wreath", "xcap", "xcirc", "xcup", "xdtri", "xodot", "xoplus", "xotime", "xsqcup", "xuplus", "xutri", "xvee", "xwedge" };
        /// <summary>
        /// A code lookup only finds an entry written exactly as Conversion.Hex formats it:
        /// uppercase, with no leading zeros.
        /// </summary>
        static private string[] values = new string[] { "E207", "E290", "E251", "22BD", "2306", "22BC", "E280", "22D2", "E281", "E271", "E273", "E26F", "E261", "E275", "E279", "E278", "E27A", "2210", "22D3", "E270", "E26E", "E272", "228D", "E282", "E274", "22CE", "22CF", "2021", "2020", "22C4", "22C7", "E268", "22B9", "22BA", "E259", "E25C", "E25E", "22CB", "22C9", "2217", "229F", "2238", "E25B", "E284", "E283", "229B", "229A", "229D", "E285", "2299", "E286", "E287", "E289", "E260", "E409", "E288", "E40A", "2296", "E28A", "E28B", "2295", "2298", "E28C", "2297", "E28D", "E40B", "E26A", "229E", "E266", "2214", "E25A", "E267", "E26C", "E269", "E40C", "E25D", "E40D", "22CC", "22CA", "22C5", "22A1", "2216", "E26B", "E264", "E27F", "2293", "E277", "2294", "E276", "E844", "22C6", "E262", "2211", "E263", "22A0", "E28E", "E26D", "25EC", "E27C", "E27B", "E27E", "E27D", "228E", "22BB", "E265", "2240", "22C2", "25CB", "22C3", "25BD", "2299", "2295", "2297", "2294", "228E", "25B3", "22C1", "22C0" };
    }
}
