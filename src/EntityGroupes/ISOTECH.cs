/*
 * Maps entity names to character codes and back through two index-aligned arrays of 160 entries
 * each: one of names, one of four-digit hex strings. Looking up a name scans the names and parses
 * the paired hex string, returning -1 when nothing matches. Looking up a code formats it as hex
 * and scans the stored codes with their leading zeros removed, returning the first paired name or
 * null. The two arrays must stay the same length and in step, because each one is read at the
 * index found in the other.
 */
using System;
using Microsoft.VisualBasic;

namespace RentaZo.DocConverters.XML.EntityGroupes
{
    internal static class ISOTECH
    {
        /// <summary>
        /// Return the the hex code of the givenname
        /// </summary>
        /// <param name="name">The name of the actually ISOTECH XML Entity</param>
        public static int getEntity(string name)
        {

            // "aleph" finds "2135", which NumberStyles.HexNumber parses to 8501.
            for (int i = 0; i < names.Length; i++)
                if (names[i] == name)
                    return Int32.Parse(values[i], System.Globalization.NumberStyles.HexNumber);
            // -1 is returned for any unknown name, including null, since no element of names
            // equals null.
            return -1;


        }
        /// <summary>
        ///  return the entityName of the hex code
        /// </summary>
        /// <param name="Value">The character code of the ISOTECH XML Entity</param>
        public static string getEntity(int Value)
        {

            string charValue = Conversion.Hex(Value);
            // Zeros are trimmed so that stored padding agrees with Conversion.Hex output. Where
            // names share a code, as bottom and perp do with 22A5, the lower index wins, so 8869
            // returns "bottom".
            for (int i = 0; i < values.Length; i++)
                if (values[i].TrimStart('0') == charValue)
                    return names[i];
            // null is also the result for 0, because Conversion.Hex(0) is "0" and no trimmed entry
            // is empty or "0".
            return null;
        }

        /// <summary>
        /// Names differ by case in pairs such as "And"/"and", "Int"/"int" and "Prime"/"prime", and
        /// each pair has its own code, so the case-sensitive comparison matters.
        /// </summary>
        static string[] names = new string[] {"acd"      ,"aleph"    ,"And"        ,"and"    ,"andand"   ,"andd"    ,"andslope" ,"andv"   ,"angrt"   
				,"angsph"  ,"angst"    ,"ap"         ,"apacir" ,"awconint" ,"awint"   ,"becaus"   ,"bernou"  ,"bne"     ,"bnequiv" 
				,"bNot"    ,"bnot"     ,"bottom"     ,"cap"    ,"Cconint"  ,"cirfnint","compfn"   ,"cong"    ,"Conint"  ,"conint"  
				,"ctdot"   ,"cup"      ,"cwconint"   ,"cwint"  ,"cylcty"   ,"disin"   ,"Dot"       ,"DotDot"  ,"dsol"    ,"dtdot"   
				,"dwangle" ,"elinters" ,"epar"       ,"eparsl" ,"equiv"    ,"eqvparsl","exist"     ,"fltns"   ,"forall"  ,"fpartint"
				,"ge"      ,"hamilt"   ,"iff"        ,"iinfin" ,"imped"    ,"infin"   ,"infintie"  ,"Int"     ,"int"     ,"intlarhk"
				,"isin"    ,"isindot"  ,"isinE"      ,"isins"  ,"isinsv"   ,"isinv"   ,"lagran"    ,"Lang"    ,"lang"    ,"lArr"    
				,"lbbrk"   ,"le"       ,"loang"      ,"lobrk"  ,"lopar"    ,"lowast"  ,"minus"     ,"mnplus"  ,"nabla"   ,"ne"      
				,"nedot"   ,"nhpar"    ,"ni"         ,"nis"    ,"nisd"     ,"niv"     ,"Not"       ,"notin"   ,"notindot","notinE"  
				,"notinva" ,"notinvb"  ,"notinvc"    ,"notni"  ,"notniva"  ,"notnivb" ,"notnivc"   ,"nparsl"  ,"npart"   ,"npolint" 
				,"nvinfin" ,"olcross"  ,"Or"         ,"or"     ,"ord"      ,"order"   ,"oror"      ,"orslope" ,"orv"     ,"par"     
				,"parsl"   ,"part"     ,"permil"     ,"perp"   ,"pertenk"  ,"phmmat"  ,"pointint"  ,"Prime"   ,"prime"   ,"profalar"
				,"profline","profsurf" ,"prop"       ,"qint"   ,"qprime"   ,"quatint" ,"radic"     ,"Rang"    ,"rang"    ,"rArr"    
				,"rbbrk"   ,"roang"    ,"robrk"      ,"ropar"  ,"rppolint" ,"scpolint","sim"       ,"simdot"  ,"sime"    ,"smeparsl"
				,"square"  ,"squarf"   ,"strns"      ,"sub"    ,"sube"     ,"sup"     ,"supe"      ,"tdot"    ,"there4"  ,"tint"    
				,"top"     ,"topbot"   ,"topcir"     ,"tprime" ,"utdot"    ,"uwangle" ,"vangrt"    ,"veeeq"   ,"Verbar"  ,"wedgeq"  
				,"xnis"    ,};

        /// <summary>
        /// Entries with a leading zero, such as "0308", compare as "308" after trimming, which is
        /// exactly what Conversion.Hex(0x308) produces.
        /// </summary>
        static string[] values = new string[] {"E3A6","2135","E374","2227","E36E","E394","E50A","E391","221F" ,"2222"  
				,"212B","2248","E38C","2233","E39B","2235","212C","E388","E387","E3AD"
				,"2310","22A5","2229","2230","E395","2218","2245","222F","222E","22EF" 
				,"222A","2232","2231","232D","E3A0","0308","20DC","E3A9","22F1","E3AA" 
				,"E3A7","22D5","E384","2261","E386","2203","E381","2200","E396","2265" 
				,"210B","E365","E372","E50B","221E","E50C","222C","222B","E39A","220A" 
				,"E39C","E39E","E3A4","E3A2","2208","2112","300A","3008","21D0","3014" 
				,"2264","3018","301A","E379","2217","2212","2213","2207","2260","E38A" 
				,"E38D","220D","E3A5","E3A1","220B","E3AC","2209","E39D","E50D","E370" 
				,"E37B","E37C","220C","220C","E37D","E37E","E389","E390","E399","E38E" 
				,"E3A8","E375","2228","E393","2134","E50E","E3AE","E392","2225","E382" 
				,"2202","2030","22A5","2031","2133","E376","2033","2032","232E","2312" 
				,"2313","221D","E378","E371","E377","221A","300B","3009","21D2","3015" 
				,"3019","301B","E37A","E397","E398","223C","E38B","2243","E385","25A1" 
				,"25A0","E380","2282","2286","2283","2287","20DB","2234","222D","22A4" 
				,"2336","E383","2034","22F0","E3AB","22BE","225A","2016","2259","E3A3" };

    }
}
