/*
 * The HTML 4 symbol entity set: fnof, the Greek letters, and the mathematical, arrow and other
 * symbols, in code order. Maps entity names to decimal character codes and back using two parallel
 * arrays, where names[i] pairs with values[i]. A miss gives -1 for a name or null for a code.
 */
using System;

namespace RentaZo.DocConverters.XML.EntityGroupes {
    public static class HTMLSymbol {
        public static Int32 getEntity(string name) {
            for (int i = 0; i< names.Length; i++)
                if (names[i] == name)
                    return values[i];
            return -1;
        }
        public static string getEntity(Int32 charValue) {
            for (int i = 0; i< values.Length; i++)
                if (values[i] == charValue)
                    return names[i];
            return null;
        }

        static private string [] names = new string[]{"fnof","Alpha","Beta","Gamma","Delta","Epsilon","Zeta","Eta","Theta","Iota","Kappa","Lambda","Mu","Nu","Xi","Omicron","Pi","Rho","Sigma","Tau","Upsilon","Phi","Chi","Psi","Omega","alpha","beta","gamma","delta","epsilon","zeta","eta","theta","iota","kappa","lambda","mu","nu","xi","omicron","pi","rho","sigmaf","sigma","tau","upsilon","phi","chi","psi","omega","thetasym","upsih","piv","bull","hellip","prime","Prime","oline","frasl","image","weierp","real","trade","alefsym","larr","uarr","rarr","darr","harr","crarr","lArr","uArr","rArr","dArr","hArr","forall","part","exist","empty","nabla","isin","notin","ni","prod","sum","minus","lowast","radic","prop","infin","ang","and","or","cap","cup","int","there4","sim","cong","asymp","ne","equiv","le","ge","sub","sup","nsub","sube","supe","oplus","otimes","perp","sdot","lceil","rceil","lfloor","rfloor","lang","rang","loz","spades","clubs","hearts","diams"};
        static private Int32[] values = new Int32[]{402,913,914,915,916,917,918,919,920,921,922,923,924,925,926,927,928,929,931,932,933,934,935,936,937,945,946,947,948,949,950,951,952,953,954,955,956,957,958,959,960,961,962,963,964,965,966,967,968,969,977,978,982,8226,8230,8242,8243,8254,8260,8465,8472,8476,8482,8501,8592,8593,8594,8595,8596,8629,8656,8657,8658,8659,8660,8704,8706,8707,8709,8711,8712,8713,8715,8719,8721,8722,8727,8730,8733,8734,8736,8743,8744,8745,8746,8747,8756,8764,8773,8776,8800,8801,8804,8805,8834,8835,8836,8838,8839,8853,8855,8869,8901,8968,8969,8970,8971,9001,9002,9674,9824,9827,9829,9830};
    }
}
