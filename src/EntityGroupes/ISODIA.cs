using System;
using Microsoft.VisualBasic;

namespace RentaZo.DocConverters.XML.EntityGroupes
{
    internal static class ISODIA
    {
        /// <summary>
        /// Return the the hex code of the givenname
        /// </summary>
        /// <param name="name">The name of the actually Entity Value</param>
        public static int getEntity(string name)
        {

            for (int i = 0; i < names.Length; i++)
                if (names[i] == name)
                    return Int32.Parse(values[i] , System.Globalization.NumberStyles.HexNumber);
            return -1;


        }
        /// <summary>
        ///  return the entityName of the hex code
        /// </summary>
        /// <param name="Value">The character code of the Entity</param>
        public static string getEntity(int Value)
        {

            string charValue = Conversion.Hex(Value);
            for (int i = 0; i < values.Length; i++)
                if (values[i].TrimStart('0') == charValue)
                    return names[i];
            return null;
        }
        static string[] names = new string[]{"acute"    ,"breve" ,"caron" ,"cedil" ,"circ"  ,"dblac","die"  ,"dot"  ,"grave","macr"    ,"ogon" ,"ring" ,"tilde","uml"};
        
        static string[] values = new string[] {"000B4" , "002D8" , "002C7" , "000B8" , "002C6" , "002DD", "000A8" , "002D9" , "00060"  , "000AF", "002DB", "002DA" , "002DC" , "000A8"};
    }
}
