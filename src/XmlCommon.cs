/*
 * Static helpers for StringBuilder trimming, searching and copying, for escaping and unescaping
 * XML text, and two file scanners built on RentaZoXmlReader. Both scanners take the encoding from
 * the file's own declaration and fall back to the given default. While reading, they report
 * progress to the progress form as the base value plus the reader position and stop once it is
 * cancelling. GetEntityList uses ResolveXmlEntities and ResolveCharacterReferences as a test to
 * keep only named entity references that neither resolves. GetTagList tracks open elements on a
 * stack to record the lines where tags open and close. It marks a tag inline when non-whitespace
 * text comes right before it or right after it closes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using RentaZo.Common;

namespace RentaZo.DocConverters.XML
{
    public class XmlCommon
    {
        /// <summary>
        /// Works in place and removes one whitespace character per step from each end. For example,
        /// "  ab \n" becomes "ab", and an all-whitespace builder becomes empty.
        /// </summary>
        public static void SBTrim(StringBuilder sb)
        {
            if (sb == null)
            {
                return;
            }
            while (sb.Length > 0 && Char.IsWhiteSpace(sb[0]))
            {
                sb.Remove(0, 1);
            }
            while (sb.Length > 0 && Char.IsWhiteSpace(sb[sb.Length - 1]))
            {
                sb.Remove(sb.Length - 1, 1);
            }
        }

        /// <summary>
        /// This is the same in-place removal as SBTrim, applied to the leading end only.
        /// </summary>
        public static void SBTrimStart(StringBuilder sb)
        {
            if (sb == null)
            {
                return;
            }
            while (sb.Length > 0 && Char.IsWhiteSpace(sb[0]))
            {
                sb.Remove(0, 1);
            }
        }

        /// <summary>
        /// finds a character
        /// </summary>
        /// <param name="c">character</param>
        /// <param name="startidx">start index</param>
        /// <returns>first occurance after startidx</returns>
        public static int SBIndexOf(StringBuilder sb, char c, int startidx)
        {
            // A startidx at or past the end returns -1 without reading. A negative startidx makes
            // the indexer throw.
            for (int i = startidx; i < sb.Length; i++)
            {
                if (sb[i] == c)
                {
                    return i;
                }
            }
            return -1;
        }

        public static StringBuilder SBSubstring(StringBuilder sb, int startpos, int length)
        {
            // startpos must be an existing index, so an empty builder or a start at the end is
            // rejected even for length 0. A negative length passes this check and yields an empty
            // result.
            if (startpos < 0 || startpos >= sb.Length || startpos + length > sb.Length)
            {
                AsyncProcessingBase.ProcessingNoncriticalException.Throw("Index out of range!");
            }

            StringBuilder sbret = new StringBuilder();
            for (int i = startpos; i < startpos + length; i++)
            {
                sbret.Append(sb[i]);
            }
            return sbret;
        }

        /// <summary>
        /// Replaces prohibited characters in the attribute value
        /// </summary>
        /// <param name="sb">StringBuilder to convert, if null then 
        /// immediately returns</param>
        public static void ReplaceXmlAttProhibitedChars(StringBuilder sb)
        {
            if (sb == null)
            {
                return;
            }
            // The ampersand is replaced first so that ampersands inserted by later replacements
            // are not escaped again. For example, "a<b" becomes "a&lt;b" rather than "a&amp;lt;b".
            sb.Replace("&", "&amp;");
            sb.Replace("\'", "&apos;");
            sb.Replace("\"", "&quot;");
            sb.Replace(">", "&gt;");
            sb.Replace("<", "&lt;");
            // Line feed and carriage return become character references so that XML
            // attribute-value normalization does not turn them into spaces.
            sb.Replace("\n", "&#xa;");
            sb.Replace("\r", "&#xd;");
        }

        /// <summary>
        /// Resolves the predefined XML entities
        /// </summary>
        /// <param name="sb">StringBuilder to convert, if null then 
        /// immediately returns</param>
        public static void ResolveXmlEntities(StringBuilder sb)
        {
            if (sb == null)
            {
                return;
            }
            // Only the five predefined entities are handled here. Numeric references such as
            // "&#65;" are left for ResolveCharacterReferences.
            sb.Replace("&apos;", "\'");
            sb.Replace("&quot;", "\"");
            sb.Replace("&gt;", ">");
            sb.Replace("&lt;", "<");
            sb.Replace("&amp;", "&");
        }

        /// <summary>
        /// Resolves a character reference, for instance "#x00045"
        /// </summary>
        /// <param name="name"></param>
        /// <returns>The resolved character value. -1 if not resolved</returns>
        public static int ResolveCharacterReference(string name)
        {
            // An empty string or a lone "#" returns -1 without parsing.
            if (name.Length < 2)
            {
                return -1;
            }
            if (name[0] != '#')
            {
                return -1;
            }

            int ret;

            // Only a lowercase x selects hex, so "#x41" gives 65 and "#65" also gives 65. "#X41"
            // falls through to a decimal parse, and text int.Parse cannot read makes it throw
            // FormatException.
            if (name[1] == 'x')
            {
                ret = int.Parse(name.Remove(0, 2), NumberStyles.HexNumber);
            }
            else
            {
                ret = int.Parse(name.Remove(0, 1), NumberStyles.Integer);
            }
            return ret;
        }

        /// <summary>
        /// Resolves all character references in the StringBuilder
        /// </summary>
        /// <param name="sb"></param>
        public static void ResolveCharacterReferences(StringBuilder sb)
        {
            // Each '&' is paired with the next ';' after it. For example, "a&#65;b" gives ampos 1
            // and semicolonpos 5, the name "#65" resolves to 65, and the result is "aAb".
            int ampos = SBIndexOf(sb, '&', 0);
            if (ampos < 0)
            {
                return;
            }
            int semicolonpos = SBIndexOf(sb, ';', ampos);
            if (semicolonpos < 0)
            {
                return;
            }
            // is there another occurance of ampersand?
            int nextampos = SBIndexOf(sb, '&', ampos + 1);
            while (ampos >= 0)
            {
                if (semicolonpos < 0)
                {
                    return;
                }

                // The reference is used only when no other '&' comes before its ';'. In
                // "x&y&#66;", the first '&' is skipped because the next '&' at 3 comes before the
                // ';' at 7, and the second then yields "x&yB".
                if (semicolonpos < nextampos || nextampos < 0)
                {
                    int charval = ResolveCharacterReference(SBSubstring(sb, ampos + 1, semicolonpos - ampos - 1).ToString());
                    // Named references such as "nbsp" resolve to -1 and stay as they are. A value
                    // of 0 is also left unreplaced.
                    if (charval > 0)
                    {
                        // The whole "&...;" span collapses into its character (a surrogate pair above
                        // U+FFFF), and the next search starts right after its first char.
                        sb = sb.Remove(ampos, semicolonpos - ampos + 1);
                        sb = sb.Insert(ampos, charval > 0xFFFF ? char.ConvertFromUtf32(charval) : ((char)charval).ToString());
                    }
                }

                ampos = SBIndexOf(sb, '&', ampos + 1);
                if (ampos < 0)
                {
                    return;
                }
                semicolonpos = SBIndexOf(sb, ';', ampos);
                if (semicolonpos < 0)
                {
                    return;
                }
                // is there another occurance of ampersand?
                nextampos = SBIndexOf(sb, '&', ampos + 1);

            }
        }

        /// <summary>
        /// Returns null if anything throws. Cancelling stops the scan early and returns the
        /// entities found so far.
        /// </summary>
        internal static List<XmlEntity_v2> GetEntityList(
            string filename, 
            System.Text.Encoding defenc,
            TaglistUpdateProcessForm tupf, 
            long baseprogress)
        {
            // try to determine encoding
            string encodingstring = RentaZo.Common.RentaZoXmlReader.DetermineEncoding( 
                                        filename, false); 
            if( encodingstring == null )
            {
                encodingstring = defenc.WebName;
            }
            RentaZoXmlReader xmlReader = null;
            try
            {
                xmlReader = new RentaZoXmlReader( 
                                            filename, System.Text.Encoding.GetEncoding( encodingstring ),
                                            false);

                List<XmlEntity_v2> entities = new List<XmlEntity_v2>();

                while (!xmlReader.EOF && !tupf.IsCancelling)
                {
                    // The progress value is the base for this file plus the reader's position in
                    // it.
                    tupf.CurrentProgress = baseprogress + xmlReader.Position;                    
                    
                    xmlReader.Read();
                    if (xmlReader.State == RentaZoXmlReaderStates.CharacterReference)
                    {
                        // test if it is a simple entity reference
                        StringBuilder entitysb = new StringBuilder("&" + xmlReader.Name + ";");
                        // A second copy is run through both resolvers. "&amp;" becomes "&" and
                        // "&#65;" becomes "A", but "&nbsp;" stays unchanged, so only the unchanged
                        // ones count as named entities.
                        StringBuilder tempsb = new StringBuilder("&" + xmlReader.Name + ";");
                        ResolveXmlEntities(tempsb);
                        ResolveCharacterReferences(tempsb);
                        if (tempsb.Equals(entitysb))
                        {
                            bool already = false;
                            // Duplicates are removed by a linear scan on exact name, keeping the
                            // order in which names first appear.
                            foreach (XmlEntity_v2 xmlEntity in entities)
                            {
                                if (xmlEntity.Name == xmlReader.Name)
                                {
                                    already = true;
                                    break;
                                }
                            }
                            if (!already)
                            {
                                entities.Add(new XmlEntity_v2(xmlReader.Name));
                            }
                        }
                    }
                 

                }
                xmlReader.Close();
                return entities;
            }
            catch
            {
                if (xmlReader != null)
                    xmlReader.Close();
                return null;
            }
        }

        /// <summary>
        /// Marks an element that is still open, with the line and column where its start tag began.
        /// </summary>
        public struct StackEntry
        {
            public string Name;
            public int Line;
            public int Column;

            public StackEntry(string name, int line, int column)
            {
                Name = name;
                Line = line;
                Column = column;
            }
        }

        internal static XmlTagList_v2 GetTagList(
            string filename, 
            System.Text.Encoding defenc,
            TaglistUpdateProcessForm tupf, 
            long baseprogress)
        {
            XmlTagList_v2 retval = new
               XmlTagList_v2();
            // The last entry in elementStack is the innermost open element.
            List<StackEntry> elementStack = new List<StackEntry>();

            // try to determine encoding
            string encodingstring = RentaZo.Common.RentaZoXmlReader.DetermineEncoding(
                                        filename, false);
            if (encodingstring == null)
            {
                encodingstring = defenc.WebName;
            }

            string beforeFullValue = null;
            RentaZoXmlReaderStates beforeState = RentaZoXmlReaderStates.Tag;
            ITagType beforeTagType = ITagType.OpenTag;
            XmlTag_v2 xmltagcur = null;
            RentaZoXmlReader xmlReader = null;
            try
            {
                xmlReader = new RentaZoXmlReader( 
                                            filename, System.Text.Encoding.GetEncoding( encodingstring ),
                                            false);

                while (!xmlReader.EOF && !tupf.IsCancelling)
                {
                    tupf.CurrentProgress = baseprogress + xmlReader.Position;
                    // These values describe the token before this Read, so ShouldBeInline can
                    // judge the text that leads up to the new tag.
                    beforeState = xmlReader.State;
                    beforeFullValue = xmlReader.FullValue;
                    if (xmlReader.Tag != null)
                    {
                        beforeTagType = xmlReader.Tag.Type;
                    }
                    xmlReader.Read();

                    if (xmlReader.State == RentaZoXmlReaderStates.Tag)
                    {
                        RentaZo.Common.ITag tag = xmlReader.Tag;
                        switch (tag.Type)
                        {
                            case ITagType.StandAloneTag:
                                string[] atts = new string[tag.Attributes.Length];
                                for (int i = 0; i < tag.Attributes.Length; i++)
                                {
                                    atts[i] = tag.Attributes[i].Name;
                                }
                                // A standalone tag opens and closes in one token, so its end line
                                // is recorded together with its start line.
                                xmltagcur = retval.AddTag(tag.Name, atts,
                                    xmlReader.TagBeginningLine, xmlReader.Line,
                                    ShouldBeInline(beforeState, beforeFullValue));
                                break;

                            case ITagType.OpenTag:
                                atts = new string[tag.Attributes.Length];
                                for (int i = 0; i < tag.Attributes.Length; i++)
                                {
                                    atts[i] = tag.Attributes[i].Name;
                                }
                                // The -1 end line is filled in later, by AddEndOccurence at the
                                // matching close tag or at the end of the file.
                                xmltagcur = retval.AddTag(tag.Name, atts, xmlReader.TagBeginningLine, -1,
                                    ShouldBeInline(beforeState, beforeFullValue));
                                elementStack.Add(new StackEntry(tag.Name, xmlReader.TagBeginningLine, xmlReader.TagBeginningColumn));
                                break;

                            case ITagType.CloseTag:
                                // Elements left open inside the closing one end at this tag's
                                // first line. For example, with [a, b, c] and "</b>", c ends here,
                                // b ends at the current line, and [a] remains.
                                while (elementStack.Count > 0 && elementStack[elementStack.Count - 1].Name != tag.Name)
                                {
                                    // element does not close itself (probably HTML)
                                    retval.AddEndOccurence(elementStack[elementStack.Count - 1].Name, xmlReader.TagBeginningLine);
                                    elementStack.RemoveAt(elementStack.Count - 1);
                                }
                                // A close tag with no matching open element empties the whole
                                // stack and records nothing for its own name.
                                if (elementStack.Count > 0)
                                {
                                    xmltagcur = retval.AddEndOccurence(tag.Name, xmlReader.Line);
                                    elementStack.RemoveAt(elementStack.Count - 1);
                                }
                                break;

                            default:
                                break;
                        }
                    }
                    // For "<b>x</b>y", xmltagcur still holds b after "</b>". When "y" is read, the
                    // previous token was a close tag and the text is not blank, so b becomes
                    // inline.
                    if (xmltagcur != null)
                    {
                        if (beforeTagType == ITagType.CloseTag || beforeTagType == ITagType.StandAloneTag)
                        {
                            if (ShouldBeInline(xmlReader.State, xmlReader.FullValue))
                            {
                                xmltagcur.Inline = true;
                            }
                        }
                    }

                    if (xmlReader.State != RentaZoXmlReaderStates.Tag)
                    {
                        // Clearing xmltagcur on any non-tag token means only the text right after
                        // a tag can mark it inline.
                        xmltagcur = null;
                    }
                }

                // close remaining stack elements
                while (elementStack.Count > 0)
                {
                    // Elements still open at the end of the file end at the reader's last line.
                    retval.AddEndOccurence(elementStack[elementStack.Count - 1].Name, xmlReader.Line);
                    elementStack.RemoveAt(elementStack.Count - 1);
                }

                xmlReader.Close();
            }
            catch
            {
                // An exception returns the tags collected so far rather than null, unlike
                // GetEntityList.
                if (xmlReader != null)
                    xmlReader.Close();
                return retval;
            }
        
            return retval;
        }

        /// <summary>
        /// Returns true only when the preceding token was text containing at least one
        /// non-whitespace character.
        /// </summary>
        private static bool ShouldBeInline(RentaZo.Common.RentaZoXmlReaderStates beforeState, string beforeFullValue)
        {
            if (beforeState != RentaZoXmlReaderStates.Text)
            {
                return false;
            }
            if (string.IsNullOrEmpty(beforeFullValue))
            {
                return false;
            }
            
            if (string.IsNullOrEmpty(beforeFullValue.Trim()))
            {
                // string is all whitespace
                return false;
            }
            return true;
        }

    }
}
