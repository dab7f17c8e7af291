/*
 * Maps relation entity names to character codes and back. Codes are stored as hex strings in an
 * array aligned by index with names. The name lookup parses the matched entry. The code lookup
 * compares Conversion.Hex text with the entry less its leading zeros and returns the first match.
 * A miss gives -1 or null.
 */
using Microsoft.VisualBasic ;

namespace RentaZo.DocConverters.XML.EntityGroupes {
    static class ISOAMSRRelations {
        /// <summary>
        /// Case-sensitive scan: "gE" and "ges" are separate entries. For example, "asymp" holds
        /// "2248", which parses to 8776.
        /// </summary>
        public static int getEntity(string name) {
            for (int i = 0; i < names.Length; i++)
                if (names[i] == name)
                    return short.Parse(values[i], System.Globalization.NumberStyles.HexNumber);
            return -1;
        }

        /// <summary>
        /// Names sharing a code resolve to the lowest index. 8776 returns "asymp", not "thkap".
        /// 8995 ("2323") returns "smile", not "ssmile".
        /// </summary>
        public static string getEntity(int Value) {
            string charValue = Microsoft.VisualBasic.Conversion.Hex(Value);
            for (int i = 0; i < values.Length; i++)
                if (values[i].TrimStart('0') == charValue)
                    return names[i];
            return null;
        }

        /// <summary>
        /// Each name's code is at the same index in values, so both arrays must be edited together
        /// to keep pairs aligned.
        /// </summary>
        static private string[] names = new string[] { "ape", "asymp", "bcong", "bepsi", "bowtie", "bsim", "bsime", "bump", "bumpe", "cire", "colone", "cuepr", "cuesc", "cupre", "dashv", "ecir", "ecolon", "eDot", "efDot", "egs", "els", "erDot", "esdot", "fork", "frown", "gap", "gE", "gEl", "gel", "ges", "Gg", "gl", "gsdot", "gsim", "Gt", "lap", "ldot", "lE", "lEg", "leg", "les", "lg", "Ll", "lsim", "Lt", "ltrie", "mid", "models", "pr", "prap", "pre", "prsim", "rtrie", "samalg", "sc", "scap", "sccue", "sce", "scsim", "sfrown", "smid", "smile", "spar", "sqsub", "sqsube", "sqsup", "sqsupe", "ssmile", "Sub", "subE", "Sup", "supE", "thkap", "thksim", "trie", "twixt", "Vdash", "vDash", "vdash", "veebar", "vltri", "vprop", "vrtri", "Vvdash" };
        static private string[] values = new string[] { "224A", "2248", "224C", "03F6", "22C8", "223D", "22CD", "224E", "224F", "2257", "02254", "22DE", "22DF", "227C", "22A3", "2256", "2255", "2251", "2252", "2A96", "02A95", "2253", "2250", "22D4", "2322", "2A86", "2267", "2A8C", "22DB", "2A7E", "022D9", "2277", "22D7", "2273", "226B", "2A85", "22D6", "2266", "2A8B", "22DA", "02A7D", "2276", "22D8", "2272", "226A", "22B4", "2223", "22A7", "227A", "2AB7", "02AAF", "227E", "22B5", "2210", "227B", "2AB8", "227D", "2AB0", "227F", "2322", "02223", "2323", "2225", "228F", "2291", "2290", "2292", "2323", "22D0", "2AC5", "022D1", "2AC6", "2248", "223C", "225C", "226C", "22A9", "22A8", "22A2", "22BB", "022B2", "221D", "22B3", "22AA" };
    }
}
