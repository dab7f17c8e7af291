/*
 * Provides forward and reverse lookups between entity names and character codes, stored as two
 * arrays that pair by position. A name is found by a case-sensitive linear scan, and its
 * five-digit hex code is parsed to an int, with -1 when absent. A code is formatted with
 * Conversion.Hex and compared against each stored code stripped of leading zeros. The first
 * matching name is returned, or null.
 */
using System;
using Microsoft.VisualBasic;
namespace RentaZo.DocConverters.XML.EntityGroupes
{
    internal static class MMLEXTRA
    {
        // Methods
        public static int getEntity(string name)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == name)
                {
                    // Codes above FFFF also parse: "aopf" finds "1D552" and returns 120146, a
                    // value outside the range of a single UTF-16 char.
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
                // Trimming lets short codes match: 10 becomes "A" through Conversion.Hex, which
                // equals "0000A" trimmed, so "NewLine" is returned.
                if (values[i].TrimStart('0') == charValue)
                {
                    // Shared codes resolve to the earliest name. GreaterGreater and
                    // NotNestedGreaterGreater both hold 02AA2, so 10914 returns "GreaterGreater".
                    return names[i];
                }
            }
            // null covers any code without a stored entry, including negative values, whose
            // eight-digit hex form matches nothing here.
            return null;
        }

        private static string[] names = new string[] { "af", "aopf", "asympeq", "bopf", "copf", "Cross", "DD", "dd", "dopf", "DownArrowBar", "DownBreve", "DownLeftRightVector", "DownLeftTeeVector", "DownLeftVectorBar", "DownRightTeeVector", "DownRightVectorBar", "ee", "EmptySmallSquare", "EmptyVerySmallSquare", "eopf", "Equal", "FilledSmallSquare", "FilledVerySmallSquare", "fopf", "gopf", "GreaterGreater", "Hat", "hopf", "HorizontalLine", "ic", "ii", "iopf", "it", "jopf", "kopf", "larrb", "LeftDownTeeVector", "LeftDownVectorBar", "LeftRightVector", "LeftTeeVector", "LeftTriangleBar", "LeftUpDownVector", "LeftUpTeeVector", "LeftUpVectorBar", "LeftVectorBar", "LessLess", "lopf", "mapstodown", "mapstoleft", "mapstoup", "MediumSpace", "mopf", "nbump", "nbumpe", "nesim", "NewLine", "NoBreak", "nopf", "NotCupCap", "NotHumpEqual", "NotLeftTriangleBar", "NotNestedGreaterGreater", "NotNestedLessLess", "NotRightTriangleBar", "NotSquareSubset", "NotSquareSuperset", "NotSucceedsTilde", "oopf", "OverBar", "OverBrace", "OverBracket", "OverParenthesis", "planckh", "popf", "Product", "qopf", "rarrb", "RightDownTeeVector", "RightDownVectorBar", "RightTeeVector", "RightTriangleBar", "RightUpDownVector", "RightUpTeeVector", "RightUpVectorBar", "RightVectorBar", "ropf", "RoundImplies", "RuleDelayed", "sopf", "Tab", "ThickSpace", "topf", "UnderBar", "UnderBrace", "UnderBracket", "UnderParenthesis", "uopf", "UpArrowBar", "Upsilon", "VerticalLine", "VerticalSeparator", "vopf", "wopf", "xopf", "yopf", "ZeroWidthSpace", "zopf" };
        private static string[] values = new string[] { "02061", "1D552", "0224D", "1D553", "1D554", "02A2F", "02145", "02146", "1D555", "02913", "00311", "02950", "0295E", "02956", "0295F", "02957", "02147", "025FB", "025AB", "1D556", "02A75", "025FC", "025AA", "1D557", "1D558", "02AA2", "0005E", "1D559", "02500", "02063", "02148", "1D55A", "02062", "1D55B", "1D55C", "021E4", "02961", "02959", "0294E", "0295A", "029CF", "02951", "02960", "02958", "02952", "02AA1", "1D55D", "021A7", "021A4", "021A5", "0205F", "1D55E", "0224E", "0224F", "02242", "0000A", "02060", "1D55F", "0226D", "0224F", "029CF", "02AA2", "02AA1", "029D0", "0228F", "02290", "0227F", "1D560", "000AF", "0FE37", "023B4", "0FE35", "0210E", "1D561", "0220F", "1D562", "021E5", "0295D", "02955", "0295B", "029D0", "0294F", "0295C", "02954", "02953", "1D563", "02970", "029F4", "1D564", "00009", "02009", "1D565", "00332", "0FE38", "023B5", "0FE36", "1D566", "02912", "003A5", "0007C", "02758", "1D567", "1D568", "1D569", "1D56A", "0200B", "1D56B" };

    }
}
