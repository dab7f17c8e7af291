/*
 * Maps entity names to decimal character codes and back using two parallel arrays, where names[i]
 * pairs with values[i]. Both lookups are linear scans that return the first match. A miss gives -1
 * for a name or null for a code. The table includes amp, lt, gt and quot, but not apos.
 */
using System;

namespace RentaZo.DocConverters.XML.EntityGroupes {
    public static class HTMLSpecial {
        /// <summary>
        /// The comparison is ordinal and case-sensitive: "Aacute" gives 193 while "aacute" gives
        /// 225. An unknown or null name gives -1.
        /// </summary>
        public static Int32 getEntity(string name) {
            for (int i = 0; i< names.Length; i++)
                if (names[i] == name)
                    return values[i];
            return -1;
        }
        /// <summary>
        /// Scans values from the start, so if two names ever share a code, the one at the lower
        /// index is returned.
        /// </summary>
        public static string getEntity(Int32 charValue) {
            for (int i = 0; i< values.Length; i++)
                if (values[i] == charValue)
                    return names[i];
            return null;
        }

        /// <summary>
        /// The entries are not sorted, so a lookup must scan the whole array. A new entity needs
        /// its name and code inserted at the same index in both arrays. If names grows longer than
        /// values, getEntity(string) can index past the end of values and throw
        /// IndexOutOfRangeException.
        /// </summary>
        static private string [] names = new string[]{"Aacute","aacute","acirc","Acirc","acute","aelig","AElig","Agrave","agrave","alefsym","Alpha","alpha","amp","and","ang","aring","Aring","asymp","Atilde","atilde","Auml","auml","bdquo","Beta","beta","brvbar","bull","cap","Ccedil","ccedil","cedil","cent","chi","Chi","circ","clubs","cong","copy","crarr","cup","curren","dagger","Dagger","dArr","darr","deg","Delta","delta","diams","divide","eacute","Eacute","Ecirc","ecirc","egrave","Egrave","empty","emsp","ensp","epsilon","Epsilon","equiv","Eta","eta","eth","ETH","euml","Euml","euro","exist","fnof","forall","frac12","frac14","frac34","frasl","Gamma","gamma","ge","gt","hArr","harr","hearts","hellip","iacute","Iacute","icirc","Icirc","iexcl","Igrave","igrave","image","infin","int","Iota","iota","iquest","isin","Iuml","iuml","Kappa","kappa","lambda","Lambda","lang","laquo","larr","lArr","lceil","ldquo","le","lfloor","lowast","loz","lrm","lsaquo","lsquo","lt","macr","mdash","micro","middot","minus","Mu","mu","nabla","nbsp","ndash","ne","ni","not","notin","nsub","ntilde","Ntilde","Nu","nu","oacute","Oacute","Ocirc","ocirc","OElig","oelig","ograve","Ograve","oline","omega","Omega","Omicron","omicron","oplus","or","ordf","ordm","Oslash","oslash","Otilde","otilde","otimes","Ouml","ouml","para","part","permil","perp","phi","Phi","Pi","pi","piv","plusmn","pound","Prime","prime","prod","prop","psi","Psi","quot","radic","rang","raquo","rArr","rarr","rceil","rdquo","real","reg","rfloor","Rho","rho","rlm","rsaquo","rsquo","sbquo","Scaron","scaron","sdot","sect","shy","Sigma","sigma","sigmaf","sim","spades","sub","sube","sum","sup","sup1","sup2","sup3","supe","szlig","Tau","tau","there4","Theta","theta","thetasym","thinsp","THORN","thorn","tilde","times","trade","uacute","Uacute","uArr","uarr","ucirc","Ucirc","Ugrave","ugrave","uml","upsih","upsilon","Upsilon","uuml","Uuml","weierp","xi","Xi","yacute","Yacute","yen","yuml","Yuml","Zeta","zeta","zwj","zwnj"};
        /// <summary>
        /// Decimal codes aligned with names by index. values[0] is 193 and names[0] is "Aacute", so
        /// getEntity(193) returns "Aacute". Index 12 pairs "amp" with 38.
        /// </summary>
        static private Int32[] values = new Int32[]{193,225,226,194,180,230,198,192,224,8501,913,945,38,8743,8736,229,197,8776,195,227,196,228,8222,914,946,166,8226,8745,199,231,184,162,967,935,710,9827,8773,169,8629,8746,164,8224,8225,8659,8595,176,916,948,9830,247,233,201,202,234,232,200,8709,8195,8194,949,917,8801,919,951,240,208,235,203,8364,8707,402,8704,189,188,190,8260,915,947,8805,62,8660,8596,9829,8230,237,205,238,206,161,204,236,8465,8734,8747,921,953,191,8712,207,239,922,954,955,923,9001,171,8592,8656,8968,8220,8804,8970,8727,9674,8206,8249,8216,60,175,8212,181,183,8722,924,956,8711,160,8211,8800,8715,172,8713,8836,241,209,925,957,243,211,212,244,338,339,242,210,8254,969,937,927,959,8853,8744,170,186,216,248,213,245,8855,214,246,182,8706,8240,8869,966,934,928,960,982,177,163,8243,8242,8719,8733,968,936,34,8730,9002,187,8658,8594,8969,8221,8476,174,8971,929,961,8207,8250,8217,8218,352,353,8901,167,173,931,963,962,8764,9824,8834,8838,8721,8835,185,178,179,8839,223,932,964,8756,920,952,977,8201,222,254,732,215,8482,250,218,8657,8593,251,219,217,249,168,978,965,933,252,220,8472,958,926,253,221,165,255,376,918,950,8205,8204};
    }
}
