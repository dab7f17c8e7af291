/*
 * Maps the five predefined XML entity names to their character codes and back with fixed switches.
 * Any other input gives -1 for a name or null for a code. Names are matched case-sensitively.
 */
using System;

namespace RentaZo.DocConverters.XML.EntityGroupes {
    static class XMLPredefined {
        public static Int32 getEntity(string name) {
            switch (name) {
                case "amp":
                    return 38;
                case "apos":
                    return 39;
                case "quot":
                    return 34;
                case "gt":
                    return 62;
                case "lt":
                    return 60;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// The cast to Char keeps only the low 16 bits, so 65574 (65536 + 38) is handled like 38
        /// and returns "amp".
        /// </summary>
        public static string getEntity(Int32 charValue) {
            switch ((Char)charValue) {
                case '&':
                    return "amp";
                case '\'':
                    return "apos";
                case '\"':
                    return "quot";
                case '>':
                    return "gt";
                case '<':
                    return "lt";
                default:
                    return null;
            }
        }

    }
}
