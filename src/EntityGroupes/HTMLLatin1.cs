/*
 * The HTML 4 Latin-1 entity set, nbsp (160) to yuml (255), in code order. Maps entity names to
 * decimal character codes and back using two parallel arrays, where names[i] pairs with values[i].
 * A miss gives -1 for a name or null for a code.
 */
using System;

namespace RentaZo.DocConverters.XML.EntityGroupes {
    public static class HTMLLatin1 {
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

        static private string [] names = new string[]{"nbsp","iexcl","cent","pound","curren","yen","brvbar","sect","uml","copy","ordf","laquo","not","shy","reg","macr","deg","plusmn","sup2","sup3","acute","micro","para","middot","cedil","sup1","ordm","raquo","frac14","frac12","frac34","iquest","Agrave","Aacute","Acirc","Atilde","Auml","Aring","AElig","Ccedil","Egrave","Eacute","Ecirc","Euml","Igrave","Iacute","Icirc","Iuml","ETH","Ntilde","Ograve","Oacute","Ocirc","Otilde","Ouml","times","Oslash","Ugrave","Uacute","Ucirc","Uuml","Yacute","THORN","szlig","agrave","aacute","acirc","atilde","auml","aring","aelig","ccedil","egrave","eacute","ecirc","euml","igrave","iacute","icirc","iuml","eth","ntilde","ograve","oacute","ocirc","otilde","ouml","divide","oslash","ugrave","uacute","ucirc","uuml","yacute","thorn","yuml"};
        static private Int32[] values = new Int32[]{160,161,162,163,164,165,166,167,168,169,170,171,172,173,174,175,176,177,178,179,180,181,182,183,184,185,186,187,188,189,190,191,192,193,194,195,196,197,198,199,200,201,202,203,204,205,206,207,208,209,210,211,212,213,214,215,216,217,218,219,220,221,222,223,224,225,226,227,228,229,230,231,232,233,234,235,236,237,238,239,240,241,242,243,244,245,246,247,248,249,250,251,252,253,254,255};
    }
}
