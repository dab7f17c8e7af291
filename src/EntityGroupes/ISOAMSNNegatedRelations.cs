/*
 * Maps negated-relation entity names to character codes and back. Codes are stored as hex strings
 * aligned by index with names. Names are matched case-sensitively and codes are compared as
 * Conversion.Hex text, without the leading zeros of the stored entry. A miss gives -1 or null.
 */
using Microsoft.VisualBasic ;

namespace RentaZo.DocConverters.XML.EntityGroupes {
    static class ISOAMSNNegatedRelations {
        /// <summary>
        /// For example, "nsub" holds "2284", which parses to 8836.
        /// </summary>
        public static int getEntity(string name) {
            for (int i = 0; i < names.Length; i++)
                if (names[i] == name)
                    return short.Parse(values[i], System.Globalization.NumberStyles.HexNumber);
            return -1;
        }

        /// <summary>
        /// Several names share a code, and the earlier index wins. 8809 formats as "2269", which
        /// returns "gnE", never "gvnE". In the same way, lnE wins over lvnE and subne wins over
        /// vsubne.
        /// </summary>
        public static string getEntity(int Value) {
            string charValue = Microsoft.VisualBasic.Conversion.Hex(Value);
            for (int i = 0; i < values.Length; i++)
                if (values[i].TrimStart('0') == charValue)
                    return names[i];
            return null;
        }

        static private string[] names = new string[] { "gnap", "gnE", "gne", "gnsim", "gvnE", "lnap", "lnE", "lne", "lnsim", "lvnE", "nap", "ncong", "nequiv", "ngE", "nge", "nges", "ngt", "nlE", "nle", "nles", "nlt", "nltri", "nltrie", "nmid", "npar", "npr", "npre", "nrtri", "nrtrie", "nsc", "nsce", "nsim", "nsime", "nsmid", "nspar", "nsub", "nsubE", "nsube", "nsup", "nsupE", "nsupe", "nVDash", "nVdash", "nvDash", "nvdash", "prnap", "prnE", "prnsim", "scnap", "scnE", "scnsim", "subnE", "subne", "supnE", "supne", "vsubnE", "vsubne", "vsupnE", "vsupne" };
        static private string[] values = new string[] { "02A8A", "2269", "2A88", "22E7", "2269", "2A89", "2268", "2A87", "22E6", "2268", "02249", "2247", "2262", "2267", "2271", "2A7E", "226F", "2266", "2270", "2A7D", "0226E", "22EA", "22EC", "2224", "2226", "2280", "2AAF", "22EB", "22ED", "2281", "02AB0", "2241", "2244", "2224", "2226", "2284", "2AC5", "2288", "2285", "2AC6", "02289", "22AF", "22AE", "22AD", "22AC", "2AB9", "2AB5", "22E8", "2ABA", "2AB6", "022E9", "2ACB", "228A", "2ACC", "228B", "2ACB", "228A", "2ACC", "228B" };
    }
}
