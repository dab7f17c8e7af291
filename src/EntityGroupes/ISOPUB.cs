/*
 * Keeps a two-way lookup between entity names and hexadecimal character codes, held in two arrays
 * aligned by index. The name overload finds a name and returns its parsed code, or -1. The int
 * overload turns a code into hex text and returns the first name whose stored code matches, or
 * null. Each direction is a plain linear scan, so the order of the arrays decides which entry
 * wins.
 */
using System;
using Microsoft.VisualBasic;

namespace RentaZo.DocConverters.XML.EntityGroupes
{
    internal static class ISOPUB
    {
         /// <summary>
        /// Return the the hex code of the givenname
        /// </summary>
        /// <param name="name">The name of the actually ISOPUB XML Entity</param>
        public static int getEntity(string name)
        {

            // The match is exact and case-sensitive, so "dagger" and "Dagger" are separate
            // entries; "emsp" finds "2003" and returns 8195.
            for (int i = 0; i < names.Length; i++)
                if (names[i] == name)
                    return Int32.Parse(values[i], System.Globalization.NumberStyles.HexNumber);
            return -1;


        }
        /// <summary>
        ///  return the entityName of the hex code
        /// </summary>
        /// <param name="Value">The character code of the ISOPUB XML Entity</param>
        public static string getEntity(int Value)
        {

            // Conversion.Hex writes uppercase digits without padding, which is the same form the
            // stored codes such as "200A" use. A negative code gives an eight-digit
            // two's-complement string that matches no entry.
            string charValue = Conversion.Hex(Value);
            // When two names share a code, the lower index wins: hellip and mldr both hold 2026,
            // so 8230 returns "hellip".
            for (int i = 0; i < values.Length; i++)
                if (values[i].TrimStart('0') == charValue)
                    return names[i];
            return null;
        }

        /// <summary>
        /// The trailing comma adds no element. names and values each hold 85 entries, and that
        /// equal length keeps every index of names valid in values.
        /// </summary>
        static string[] names = new string[] {"emsp"    ,"ensp"     ,"emsp13" ,"emsp14" ,"numsp"    ,"puncsp"  ,"thinsp"  ,"hairsp"  ,"mdash" 
				,"ndash"  ,"dash"     ,"blank"   ,"hellip" ,"nldr"     ,"frac13"   ,"frac23" ,"frac15" ,"frac25" ,"frac35" 
				,"frac45" ,"frac16"   ,"frac56"  ,"incare" ,"block"    ,"uhblk"    ,"lhblk"  ,"blk14"  ,"blk12"  ,"blk34" 
				,"marker" ,"cir"      ,"squ"     ,"rect"   ,"utri"     ,"dtri"     ,"star"   ,"bull"   ,"squf"   ,"utrif" 
				,"dtrif"  ,"ltrif"    ,"rtrif"   ,"clubs"  ,"diams"    ,"hearts"   ,"spades" ,"malt"   ,"dagger" ,"Dagger" 
				,"check"  ,"cross"    ,"sharp"   ,"flat"   ,"male"     ,"female"   ,"phone"  ,"telrec" ,"copysr" ,"caret"  
				,"lsquor" ,"ldquor"   ,"fflig"   ,"filig"  ,"fjlig"    ,"ffilig"   ,"ffllig" ,"fllig"  ,"mldr"   ,"rdquor" 
				,"rsquor" ,"vellip"   ,"hybull"  ,"loz"    ,"lozf"     ,"ltri"     ,"rtri"   ,"starf"  ,"natur"  ,"rx"  
				,"sext"   ,"target"   ,"dlcrop" ,"drcrop" ,"ulcrop"  ,"urcrop",};
        
        static string[] values = new string[]{"2003","2002","2004","2005","2007","2008","2009","200A","2014","2013" 
				,"2010","2423","2026","2025","2153","2154","2155","2156","2157","2158" 
				,"2159","215A","2105","2588","2580","2584","2591","2592","2593","25AE" 
				,"25CB","25A1","25AD","25B5","25BF","2606","2022","25AA","25B4","25BE" 
				,"25C2","25B8","2663","2666","2661","2660","2720","2020","2021","2713" 
				,"2717","266F","266D","2642","2640","260E","2315","2117","2041","201A" 
				,"201E","FB00","FB01","EEC9","FB03","FB04","FB02","2026","201D","2019" 
				,"22EE","2043","25CA","2726","25C3","25B9","2605","266E","211E","2736" 
				,"2316","230D","230C","230F","230E",};
    }
}
