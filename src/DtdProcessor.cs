/*
 * Scans a DTD file once, character by character, to collect the names of declared elements and,
 * for attribute-list declarations, the names of their attributes. All the work happens in the
 * constructor. It opens the file and slides a nine-character window over the text until the window
 * spells <!ELEMENT or <!ATTLIST. It then parses that declaration inline, reading ahead with the
 * same reader, and afterwards goes back to the window scan. Each recognized declaration appends a
 * new XmlTag_v2 to taglist, and successfulProcess is cleared whenever a name, an attribute
 * definition or a declaration does not end as expected. Callers construct the object, then read
 * FoundTagNames, SuccessfulParse or GetTagAttributes, which only read the state the constructor
 * left.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using RentaZo.Common;
using System.Reflection;

namespace RentaZo.DocConverters.XML
{
    /// <summary>
    /// Parses a DTD file.
    /// </summary>
	public class DtdProcessor
	{
        // taglist is empty in case of an IO exception or if no xml tag was found in the dtd file
        List<XmlTag_v2> taglist;
		/// <summary>
		/// Starts true and is only ever set to false, never back to true, so a single problem
		/// anywhere in the file makes SuccessfulParse report failure even though parsing carries on
		/// and later declarations are still collected.
		/// </summary>
		bool successfulProcess = true;


        /// <summary>
        /// Constructor also calls processing.
        /// </summary>
        /// <param name="dtdpath">Path of dtd file to process</param>
        public DtdProcessor(string dtdpath)
        {
            // Created before the file is opened, so that when opening fails the list is empty
            // rather than null, and FoundTagNames then returns an empty array instead of throwing.
            taglist = new List<XmlTag_v2>();
            StreamReader dtdReader;
            // we might be getting an IO exception ( occurs, for instance, if file name is valid but contents are removed; empty string file name leads to argument exception instead)
            try
            {
                // Only IOException is caught below; FileNotFoundException and
                // DirectoryNotFoundException derive from it, so a missing file takes the
                // message-box path, while other exceptions from this constructor propagate to the
                // caller.
                dtdReader = new StreamReader(dtdpath);
            }
            catch (IOException)
            {
                // Shows a modal message box whose text is looked up by key through
                // RentaZoResourceManager for this assembly, then clears the success flag and
                // leaves the constructor with an empty taglist.
                MessageBox.Show(RentaZoResourceManager.Instance.GetString(Assembly.GetExecutingAssembly(),"XmlFilterComfiguration.DtdProcessor.FileCantOpen"), AppDefines.AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                successfulProcess = false;
                return;
            }
            // Nine is the length of both keywords, <!ELEMENT and <!ATTLIST, so the window always
            // holds exactly the last nine characters needed to recognize either one.
            StringBuilder checkForTagName = new StringBuilder(9);

            // Primes the window with the first nine characters; the end-of-stream test keeps a
            // file shorter than nine characters from filling the window with the value Read
            // returns at end of file.
            for (int i = 0; i < 9; i++)
            {
                if (!(dtdReader.EndOfStream))
                {
                    // Read returns an int, and the cast to char is what the window stores.
                    checkForTagName.Append((char)dtdReader.Read());
                }
            }

            // A file of nine characters or fewer never enters this loop, so it yields no tags and
            // still reports success.
            while (!(dtdReader.EndOfStream))
            {
                // Holds the character most recently taken from the reader; inside a matched
                // declaration it is always the first character not yet consumed by the current
                // step.
                char c;
                // With a window of at most nine characters and a nine-character keyword, IndexOf
                // succeeds only when the window equals the keyword exactly. The match is
                // case-sensitive and has no notion of comments or quoted text, so the keyword is
                // recognized wherever those nine characters occur.
                if (checkForTagName.ToString().IndexOf("<!ELEMENT") >= 0)
                {
                    // Reads the first character after the keyword; the window itself is not
                    // updated while a declaration is parsed.
                    c = (char)dtdReader.Read();
                    // Whitespace between the keyword and the element name is skipped; if the file
                    // ends here, c holds the last character read.
                    while (Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                    {
                        // skipping whitespaces
                        c = (char)dtdReader.Read();
                    }

                    // Collecting tag name
                    string taglistName = "";
                    // The end-of-stream test runs before the append, so the character that emptied
                    // the stream is never added; for a file ending in "<!ELEMENT ab" the name
                    // becomes "a" and the flag below is cleared.
                    while (!Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                    {
                        if (taglistName.Length == 0)
                        {
                            // An empty name whose first character fails the start test marks the
                            // parse as failed; the name stays empty and the declaration is skipped
                            // below without being recorded.
                            if (IsValidStartingNameChar(c) == false)
                            {
                                this.successfulProcess = false;
                                break;
                            }
                        }
                        else
                        {
                            // An invalid character after the first simply ends the name without
                            // marking failure; for "<!ELEMENT a(b)>" the name is "a" and c is left
                            // on '(' for the skip loop that follows.
                            if (IsValidInsideNameChar(c) == false)
                            {
                                break;
                            }
                        }
                        taglistName += c;
                        c = (char)dtdReader.Read();
                    }
                    // The stream running out right after the name means the declaration cannot
                    // have been closed.
                    if (dtdReader.EndOfStream)
                    {
                        this.successfulProcess = false;
                    }

                    // Skipping contents somewhat efficiently
                    while (c != '>' && !dtdReader.EndOfStream)
                    {
                        c = (char)dtdReader.Read();
                    }
                    // If stream ended, but '>' hasn't been reached
                    if (dtdReader.EndOfStream && c != '>')
                    {
                        this.successfulProcess = false;
                    }

                    // A declaration whose name failed the start test produces no entry, but the
                    // '>' skip above still runs, so the scan resumes after it.
                    if (taglistName.Length > 0)
                    {
                        taglist.Add(new XmlTag_v2(taglistName));
                    }
                }
                else if (checkForTagName.ToString().IndexOf("<!ATTLIST") >= 0)
                {
                    // The ATTLIST branch repeats the ELEMENT name handling; reading starts with
                    // the character right after the keyword.
                    c = (char)dtdReader.Read();
                    while (Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                    {
                        // skipping whitespaces
                        c = (char)dtdReader.Read();
                    }

                    // Collecting tag name
                    string taglistName = "";
                    // The element name ends at whitespace or at the first character that fails the
                    // inside-name test, exactly as in the ELEMENT branch.
                    while (!Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                    {
                        if (taglistName.Length == 0)
                        {
                            if (IsValidStartingNameChar(c) == false)
                            {
                                this.successfulProcess = false;
                                break;
                            }
                        }
                        else
                        {
                            if (IsValidInsideNameChar(c) == false)
                            {
                                break;
                            }
                        }
                        taglistName += c;
                        c = (char)dtdReader.Read();
                    }
                    if (dtdReader.EndOfStream)
                    {
                        this.successfulProcess = false;
                    }

                    // Adding or setting tag to taglist, depending on whether taglist had this tag or not
                    if (!string.IsNullOrEmpty(taglistName))
                    {
                        // A new entry is created every time, even when taglist already holds a tag
                        // with this name, so an element declared by both ELEMENT and ATTLIST
                        // appears twice; GetTagAttributes merges such entries by name.
                        XmlTag_v2 taglistElement = new XmlTag_v2(taglistName);

                        // (Taken from dtd spec:)
                        // Then (in any order), zero or more occurrences of attribute names with their possible values, 
                        bool endAttrList = false;
                        // Each pass consumes one attribute definition: its name, its type and its
                        // default. The loop ends at the declaration's '>', on unexpected input, or
                        // at the end of the file.
                        while (!endAttrList && !dtdReader.EndOfStream)
                        {
                            // skipping whitespaces
                            while (Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                                c = (char)dtdReader.Read();
                            
                            // end of element definition?
                            if (c == '>')
                            {
                                // Setting the flag and continuing leaves the loop at once, so an
                                // ATTLIST with no attribute definitions still yields a tag with no
                                // attributes.
                                endAttrList = true;
                                continue;
                            }
          
                            // Collecting attribute name
                            string attribName = "";
                            // Unlike the element name, an attribute name that hits an invalid
                            // character, at its start or inside, marks the parse as failed.
                            while (!Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                            {
                                if (attribName.Length == 0)
                                {
                                    if (IsValidStartingNameChar(c) == false)
                                    {
                                        this.successfulProcess = false;
                                        break;
                                    }
                                }
                                else
                                {
                                    if (IsValidInsideNameChar(c) == false)
                                    {
                                        this.successfulProcess = false;
                                        break;
                                    }
                                }
                                attribName += c;
                                c = (char)dtdReader.Read();
                            }
                            // A definition cut off by the end of the file, here or after the
                            // whitespace below, clears the success flag, but the loop still runs
                            // its remaining steps on whatever c holds.
                            if (dtdReader.EndOfStream)
                                this.successfulProcess = false;

                            // skipping whitespaces
                            while (Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                                c = (char)dtdReader.Read();
                            if (dtdReader.EndOfStream)
                                this.successfulProcess = false;

                            // "possible values" detection
                            if (c == '(')
                            {
                                // skipping possible values for attribute
                                // counting brackets for nested parentheses in possible values list
                                int parenthasiscount = 1;
                                // The count starts at one because the opening '(' is already in c.
                                // For "(a|(b|c))" it rises to 2 at the inner '(' and falls back to
                                // 0 at the last ')', where the loop stops.
                                while (parenthasiscount > 0 && !dtdReader.EndOfStream)
                                {
                                    c = (char)dtdReader.Read();
                                    if (c == '(')
                                        parenthasiscount++;
                                    if (c == ')')
                                        parenthasiscount--;
                                }
                                // The end of the file before the parentheses balance leaves the
                                // enumeration unfinished.
                                if (dtdReader.EndOfStream)
                                    this.successfulProcess = false;
                                // Reading the character after last closing parenthasis
                                c = (char)dtdReader.Read();
                            }
                            else
                            {
                                // look for "NOTATION"
                                c = (char)dtdReader.Read();
                                // The current character is the type's first letter and the one
                                // just read is its second; among the DTD attribute types only
                                // NOTATION has 'O' second. For CDATA the read gives 'D', so the
                                // else branch skips the rest of the word.
                                if (c == 'O')
                                {
                                    // skipping rest of "NOTATION"
                                    while (!Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                                    {
                                        // Skips the rest of the NOTATION keyword up to the
                                        // whitespace before its name list.
                                        c = (char)dtdReader.Read();
                                    }

                                    // skipping whitespaces
                                    while (Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                                    {
                                        c = (char)dtdReader.Read();
                                    }

                                    // This count also starts at one, assuming the character
                                    // reached after the whitespace is the list's opening '('; that
                                    // character is not checked.
                                    int parenthasiscount = 1;
                                    while (parenthasiscount > 0 && !dtdReader.EndOfStream)
                                    {
                                        // The same balanced-parenthesis skip as for an enumerated
                                        // type, applied to the notation name list.
                                        c = (char)dtdReader.Read();
                                        if (c == '(')
                                            parenthasiscount++;
                                        if (c == ')')
                                            parenthasiscount--;
                                    }
                                    // Reading the character after last closing parenthasis
                                    c = (char)dtdReader.Read();
                                }
                                else
                                {
                                    // skipping till first whitespace; this skips the type of value for an attrib like CDATA
                                    while (!Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                                    {
                                        // Plain types such as CDATA or ID carry no value list;
                                        // skipping up to whitespace leaves c on the space before
                                        // the default.
                                        c = (char)dtdReader.Read();
                                    }
                                }
                                // Covers all three type branches: a file that ends inside the type
                                // clears the success flag.
                                if (dtdReader.EndOfStream)
                                    this.successfulProcess = false;
                            }

                            // skipping whitespaces
                            while (Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                                c = (char)dtdReader.Read();                            
                            
                            // A default starting with '#' is a keyword; anything else is treated
                            // as a literal default value.
                            if (c == '#')
                            {
                                // skipping the possible default value sentence if present
                                c = (char)dtdReader.Read();
                                // After '#' only FIXED starts with 'F'; REQUIRED and IMPLIED take
                                // the else branch and need no value.
                                if (c == 'F')
                                {
                                    // skipping FIXED
                                    while (!Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                                    {
                                        // Skips the rest of the FIXED keyword up to the whitespace
                                        // before its value.
                                        c = (char)dtdReader.Read();
                                    }
                                    // skipping whitespaces
                                    while (Char.IsWhiteSpace(c) && !dtdReader.EndOfStream)
                                    {
                                        // c should now be the opening quote of the fixed value.
                                        c = (char)dtdReader.Read();
                                    }
                                    // skipping default value string
                                    c = SkipQuotedValue(dtdReader, c);
                                    // After the quoted value, any further characters up to
                                    // whitespace or '>' are dropped, so c ends on one of these
                                    // characters or at the end of the file.
                                    while (!Char.IsWhiteSpace(c)
                                           && !dtdReader.EndOfStream && c != '>')
                                    {
                                        c = (char)dtdReader.Read();
                                    }
                                }
                                else
                                {
                                    // skipping rest of "REQUIRED", "IMPLIED"
                                    while (!Char.IsWhiteSpace(c) && !dtdReader.EndOfStream && c != '>')
                                    {
                                        // Stopping on '>' as well as on whitespace lets
                                        // "#IMPLIED>" end the declaration with c on '>'.
                                        c = (char)dtdReader.Read();
                                    }
                                }
                            }
                            else
                            {
                                // skipping default value for attribute (if present)
                                c = SkipQuotedValue(dtdReader, c);
                                // SkipQuotedValue returns a non-quote character unchanged, so an
                                // unquoted token is skipped here up to whitespace or '>'. For alt
                                // CDATA "x">, the quote skip returns '>' and this loop does not
                                // run.
                                while (!Char.IsWhiteSpace(c) && !dtdReader.EndOfStream && c != '>')
                                {
                                    c = (char)dtdReader.Read();
                                }
                            }

                            // Ending on '>' still falls through to AddAttributes below, so the
                            // last attribute before the closing bracket is kept.
                            if (c == '>')
                            {
                                // end of attribute list seen
                                endAttrList = true;
                            }
                            else if (!Char.IsWhiteSpace(c))
                            {
                                // unexpected stuff at this point
                                this.successfulProcess = false;
                                // The definition that ended in unexpected text is dropped: the
                                // continue skips AddAttributes and ends the loop, but attributes
                                // collected earlier are kept.
                                endAttrList = true;
                                continue;
                            }

                            // attribName
                            taglistElement.AddAttributes(attribName);

                        }
                        // The entry is recorded even if the success flag was cleared while reading
                        // its attributes. Example: <!ATTLIST img src CDATA #REQUIRED alt CDATA
                        // "x"> gives img with src, added on the whitespace after REQUIRED, and
                        // alt, added on '>'.
                        taglist.Add(taglistElement);
                    }
                    
                }

                // Reading next char to continue
                c = (char)dtdReader.Read();

                // Moving window to avoid EndOfStream problems :)
                checkForTagName.Remove(0, 1);
                checkForTagName.Append(c);
            }

            // Closing here releases the file; on this path the reader is closed only after the
            // scan completes normally.
            dtdReader.Close();
            finalizeTagList();
		}


        private void finalizeTagList()
		{
		}
        

        /// <summary>
        /// Contains list of found tags in the dtd file. Empty, if none were found.
        /// </summary>
        public string[] FoundTagNames
		{
            get
            {
                // Builds a new array on each call, in declaration order, from the entries' names.
                // Duplicate names appear as many times as they were recorded, and an empty array
                // comes back after a failed open.
                string[] temp = new string[taglist.Count];
                for (int i = 0; i < taglist.Count; i++ )
                {
                    temp[i] = taglist[i].Name;
                }
                return temp;
            }
		}

        /// <summary>
        /// Contains information on whether the dtd file had any errors.
        /// It is true only if there were no errors, and every last character in the file was properly processed.
        /// </summary>
		public bool SuccessfulParse
		{
			get
			{
				// Reports only the flag set during construction; the parse is not rerun.
				return successfulProcess;
			}
		}

        /// <summary>
        /// Decides whether the character may be used for starting a tag name.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        bool IsValidStartingNameChar(char c)
        {        
            // Comparing the char's integer value lets the check be a list of inclusive ranges; a
            // character is accepted if it falls in any of them. Each UTF-16 code unit is judged on
            // its own.
            int ic = c;
                // a-z, A-Z, "_", ":", and long list of other characters
                if (ic >= 65 && ic <= 90 ||
                    ic == 58 ||
                    ic == 95 ||
                    ic >= 97 && ic <= 122 ||
                    ic >= 192 && ic <= 214 ||
                    ic >= 216 && ic <= 246 ||
                    ic >= 248 && ic <= 305 ||
                    ic >= 308 && ic <= 318 ||
                    ic >= 321 && ic <= 328 ||
                    ic >= 330 && ic <= 382 ||
                    ic >= 384 && ic <= 451 ||
                    ic >= 461 && ic <= 496 ||
                    ic >= 500 && ic <= 501 ||
                    ic >= 506 && ic <= 535 ||
                    ic >= 592 && ic <= 680 ||
                    ic >= 699 && ic <= 705 ||
                    ic >= 902 && ic <= 902 ||
                    ic >= 904 && ic <= 906 ||
                    ic >= 908 && ic <= 908 ||
                    ic >= 910 && ic <= 929 ||
                    ic >= 931 && ic <= 974 ||
                    ic >= 976 && ic <= 982 ||
                    ic >= 986 && ic <= 986 ||
                    ic >= 988 && ic <= 988 ||
                    ic >= 990 && ic <= 990 ||
                    ic >= 992 && ic <= 992 ||
                    ic >= 994 && ic <= 1011 ||
                    ic >= 1025 && ic <= 1036 ||
                    ic >= 1038 && ic <= 1103 ||
                    ic >= 1105 && ic <= 1116 ||
                    ic >= 1118 && ic <= 1153 ||
                    ic >= 1168 && ic <= 1220 ||
                    ic >= 1223 && ic <= 1224 ||
                    ic >= 1227 && ic <= 1228 ||
                    ic >= 1232 && ic <= 1259 ||
                    ic >= 1262 && ic <= 1269 ||
                    ic >= 1272 && ic <= 1273 ||
                    ic >= 1329 && ic <= 1366 ||
                    ic >= 1369 && ic <= 1369 ||
                    ic >= 1377 && ic <= 1414 ||
                    ic >= 1488 && ic <= 1514 ||
                    ic >= 1520 && ic <= 1522 ||
                    ic >= 1569 && ic <= 1594 ||
                    ic >= 1601 && ic <= 1610 ||
                    ic >= 1649 && ic <= 1719 ||
                    ic >= 1722 && ic <= 1726 ||
                    ic >= 1728 && ic <= 1742 ||
                    ic >= 1744 && ic <= 1747 ||
                    ic >= 1749 && ic <= 1749 ||
                    ic >= 1765 && ic <= 1766 ||
                    ic >= 2309 && ic <= 2361 ||
                    ic >= 2365 && ic <= 2365 ||
                    ic >= 2392 && ic <= 2401 ||
                    ic >= 2437 && ic <= 2444 ||
                    ic >= 2447 && ic <= 2448 ||
                    ic >= 2451 && ic <= 2472 ||
                    ic >= 2474 && ic <= 2480 ||
                    ic >= 2482 && ic <= 2482 ||
                    ic >= 2486 && ic <= 2489 ||
                    ic >= 2524 && ic <= 2525 ||
                    ic >= 2527 && ic <= 2529 ||
                    ic >= 2544 && ic <= 2545 ||
                    ic >= 2565 && ic <= 2570 ||
                    ic >= 2575 && ic <= 2576 ||
                    ic >= 2579 && ic <= 2600 ||
                    ic >= 2602 && ic <= 2608 ||
                    ic >= 2610 && ic <= 2611 ||
                    ic >= 2613 && ic <= 2614 ||
                    ic >= 2616 && ic <= 2617 ||
                    ic >= 2649 && ic <= 2652 ||
                    ic >= 2654 && ic <= 2654 ||
                    ic >= 2674 && ic <= 2676 ||
                    ic >= 2693 && ic <= 2699 ||
                    ic >= 2701 && ic <= 2701 ||
                    ic >= 2703 && ic <= 2705 ||
                    ic >= 2707 && ic <= 2728 ||
                    ic >= 2730 && ic <= 2736 ||
                    ic >= 2738 && ic <= 2739 ||
                    ic >= 2741 && ic <= 2745 ||
                    ic >= 2749 && ic <= 2749 ||
                    ic >= 2784 && ic <= 2784 ||
                    ic >= 2821 && ic <= 2828 ||
                    ic >= 2831 && ic <= 2832 ||
                    ic >= 2835 && ic <= 2856 ||
                    ic >= 2858 && ic <= 2864 ||
                    ic >= 2866 && ic <= 2867 ||
                    ic >= 2870 && ic <= 2873 ||
                    ic >= 2877 && ic <= 2877 ||
                    ic >= 2908 && ic <= 2909 ||
                    ic >= 2911 && ic <= 2913 ||
                    ic >= 2949 && ic <= 2954 ||
                    ic >= 2958 && ic <= 2960 ||
                    ic >= 2962 && ic <= 2965 ||
                    ic >= 2969 && ic <= 2970 ||
                    ic >= 2972 && ic <= 2972 ||
                    ic >= 2974 && ic <= 2975 ||
                    ic >= 2979 && ic <= 2980 ||
                    ic >= 2984 && ic <= 2986 ||
                    ic >= 2990 && ic <= 2997 ||
                    ic >= 2999 && ic <= 3001 ||
                    ic >= 3077 && ic <= 3084 ||
                    ic >= 3086 && ic <= 3088 ||
                    ic >= 3090 && ic <= 3112 ||
                    ic >= 3114 && ic <= 3123 ||
                    ic >= 3125 && ic <= 3129 ||
                    ic >= 3168 && ic <= 3169 ||
                    ic >= 3205 && ic <= 3212 ||
                    ic >= 3214 && ic <= 3216 ||
                    ic >= 3218 && ic <= 3240 ||
                    ic >= 3242 && ic <= 3251 ||
                    ic >= 3253 && ic <= 3257 ||
                    ic >= 3294 && ic <= 3294 ||
                    ic >= 3296 && ic <= 3297 ||
                    ic >= 3333 && ic <= 3340 ||
                    ic >= 3342 && ic <= 3344 ||
                    ic >= 3346 && ic <= 3368 ||
                    ic >= 3370 && ic <= 3385 ||
                    ic >= 3424 && ic <= 3425 ||
                    ic >= 3585 && ic <= 3630 ||
                    ic >= 3632 && ic <= 3632 ||
                    ic >= 3634 && ic <= 3635 ||
                    ic >= 3648 && ic <= 3653 ||
                    ic >= 3713 && ic <= 3714 ||
                    ic >= 3716 && ic <= 3716 ||
                    ic >= 3719 && ic <= 3720 ||
                    ic >= 3722 && ic <= 3722 ||
                    ic >= 3725 && ic <= 3725 ||
                    ic >= 3732 && ic <= 3735 ||
                    ic >= 3737 && ic <= 3743 ||
                    ic >= 3745 && ic <= 3747 ||
                    ic >= 3749 && ic <= 3749 ||
                    ic >= 3751 && ic <= 3751 ||
                    ic >= 3754 && ic <= 3755 ||
                    ic >= 3757 && ic <= 3758 ||
                    ic >= 3760 && ic <= 3760 ||
                    ic >= 3762 && ic <= 3763 ||
                    ic >= 3773 && ic <= 3773 ||
                    ic >= 3776 && ic <= 3780 ||
                    ic >= 3904 && ic <= 3911 ||
                    ic >= 3913 && ic <= 3945 ||
                    ic >= 4256 && ic <= 4293 ||
                    ic >= 4304 && ic <= 4342 ||
                    ic >= 4352 && ic <= 4352 ||
                    ic >= 4354 && ic <= 4355 ||
                    ic >= 4357 && ic <= 4359 ||
                    ic >= 4361 && ic <= 4361 ||
                    ic >= 4363 && ic <= 4364 ||
                    ic >= 4366 && ic <= 4370 ||
                    ic >= 4412 && ic <= 4412 ||
                    ic >= 4414 && ic <= 4414 ||
                    ic >= 4416 && ic <= 4416 ||
                    ic >= 4428 && ic <= 4428 ||
                    ic >= 4430 && ic <= 4430 ||
                    ic >= 4432 && ic <= 4432 ||
                    ic >= 4436 && ic <= 4437 ||
                    ic >= 4441 && ic <= 4441 ||
                    ic >= 4447 && ic <= 4449 ||
                    ic >= 4451 && ic <= 4451 ||
                    ic >= 4453 && ic <= 4453 ||
                    ic >= 4455 && ic <= 4455 ||
                    ic >= 4457 && ic <= 4457 ||
                    ic >= 4461 && ic <= 4462 ||
                    ic >= 4466 && ic <= 4467 ||
                    ic >= 4469 && ic <= 4469 ||
                    ic >= 4510 && ic <= 4510 ||
                    ic >= 4520 && ic <= 4520 ||
                    ic >= 4523 && ic <= 4523 ||
                    ic >= 4526 && ic <= 4527 ||
                    ic >= 4535 && ic <= 4536 ||
                    ic >= 4538 && ic <= 4538 ||
                    ic >= 4540 && ic <= 4546 ||
                    ic >= 4587 && ic <= 4587 ||
                    ic >= 4592 && ic <= 4592 ||
                    ic >= 4601 && ic <= 4601 ||
                    ic >= 7680 && ic <= 7835 ||
                    ic >= 7840 && ic <= 7929 ||
                    ic >= 7936 && ic <= 7957 ||
                    ic >= 7960 && ic <= 7965 ||
                    ic >= 7968 && ic <= 8005 ||
                    ic >= 8008 && ic <= 8013 ||
                    ic >= 8016 && ic <= 8023 ||
                    ic >= 8025 && ic <= 8025 ||
                    ic >= 8027 && ic <= 8027 ||
                    ic >= 8029 && ic <= 8029 ||
                    ic >= 8031 && ic <= 8061 ||
                    ic >= 8064 && ic <= 8116 ||
                    ic >= 8118 && ic <= 8124 ||
                    ic >= 8126 && ic <= 8126 ||
                    ic >= 8130 && ic <= 8132 ||
                    ic >= 8134 && ic <= 8140 ||
                    ic >= 8144 && ic <= 8147 ||
                    ic >= 8150 && ic <= 8155 ||
                    ic >= 8160 && ic <= 8172 ||
                    ic >= 8178 && ic <= 8180 ||
                    ic >= 8182 && ic <= 8188 ||
                    ic >= 8486 && ic <= 8486 ||
                    ic >= 8490 && ic <= 8491 ||
                    ic >= 8494 && ic <= 8494 ||
                    ic >= 8576 && ic <= 8578 ||
                    ic >= 12295 && ic <= 12295 ||
                    ic >= 12321 && ic <= 12329 ||
                    ic >= 12353 && ic <= 12436 ||
                    ic >= 12449 && ic <= 12538 ||
                    ic >= 12549 && ic <= 12588 ||
                    ic >= 19968 && ic <= 40869 ||
                    ic >= 44032 && ic <= 55203)
                {
                    // True as soon as any one range contains the code unit.
                    return true;
                }
            return false;

        }

        /// <summary>
        /// Decides whether the character may be used for characters in tag names.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        bool IsValidInsideNameChar(char c)
        {
            // Same range test for characters after the first. The list adds '-', '.' and digits,
            // so "a-b" is a valid name, while a name starting with '-' fails the start test.
            int ic = c;
            // '-', '.', '0' - '9', ':', letters, combining characters, digits and extenders
            return ic >= 45 && ic <= 46 || ic >= 48 && ic <= 58 || ic >= 65 && ic <= 90 || ic == 95 || ic >= 97 && ic <= 122 ||
                ic == 183 || ic >= 192 && ic <= 214 || ic >= 216 && ic <= 246 || ic >= 248 && ic <= 305 || ic >= 308 && ic <= 318 ||
                ic >= 321 && ic <= 328 || ic >= 330 && ic <= 382 || ic >= 384 && ic <= 451 || ic >= 461 && ic <= 496 ||
                ic >= 500 && ic <= 501 || ic >= 506 && ic <= 535 || ic >= 592 && ic <= 680 || ic >= 699 && ic <= 705 ||
                ic >= 720 && ic <= 721 || ic >= 768 && ic <= 837 || ic >= 864 && ic <= 865 || ic >= 902 && ic <= 906 ||
                ic == 908 || ic >= 910 && ic <= 929 || ic >= 931 && ic <= 974 || ic >= 976 && ic <= 982 ||
                ic == 986 || ic == 988 || ic == 990 || ic == 992 || ic >= 994 && ic <= 1011 ||
                ic >= 1025 && ic <= 1036 || ic >= 1038 && ic <= 1103 || ic >= 1105 && ic <= 1116 || ic >= 1118 && ic <= 1153 ||
                ic >= 1155 && ic <= 1158 || ic >= 1168 && ic <= 1220 || ic >= 1223 && ic <= 1224 || ic >= 1227 && ic <= 1228 ||
                ic >= 1232 && ic <= 1259 || ic >= 1262 && ic <= 1269 || ic >= 1272 && ic <= 1273 || ic >= 1329 && ic <= 1366 ||
                ic == 1369 || ic >= 1377 && ic <= 1414 || ic >= 1425 && ic <= 1441 || ic >= 1443 && ic <= 1465 ||
                ic >= 1467 && ic <= 1469 || ic == 1471 || ic >= 1473 && ic <= 1474 || ic == 1476 ||
                ic >= 1488 && ic <= 1514 || ic >= 1520 && ic <= 1522 || ic >= 1569 && ic <= 1594 || ic >= 1600 && ic <= 1618 ||
                ic >= 1632 && ic <= 1641 || ic >= 1648 && ic <= 1719 || ic >= 1722 && ic <= 1726 || ic >= 1728 && ic <= 1742 ||
                ic >= 1744 && ic <= 1747 || ic >= 1749 && ic <= 1768 || ic >= 1770 && ic <= 1773 || ic >= 1776 && ic <= 1785 ||
                ic >= 2305 && ic <= 2307 || ic >= 2309 && ic <= 2361 || ic >= 2364 && ic <= 2381 || ic >= 2385 && ic <= 2388 ||
                ic >= 2392 && ic <= 2403 || ic >= 2406 && ic <= 2415 || ic >= 2433 && ic <= 2435 || ic >= 2437 && ic <= 2444 ||
                ic >= 2447 && ic <= 2448 || ic >= 2451 && ic <= 2472 || ic >= 2474 && ic <= 2480 || ic == 2482 ||
                ic >= 2486 && ic <= 2489 || ic == 2492 || ic >= 2494 && ic <= 2500 || ic >= 2503 && ic <= 2504 ||
                ic >= 2507 && ic <= 2509 || ic == 2519 || ic >= 2524 && ic <= 2525 || ic >= 2527 && ic <= 2531 ||
                ic >= 2534 && ic <= 2545 || ic == 2562 || ic >= 2565 && ic <= 2570 || ic >= 2575 && ic <= 2576 ||
                ic >= 2579 && ic <= 2600 || ic >= 2602 && ic <= 2608 || ic >= 2610 && ic <= 2611 || ic >= 2613 && ic <= 2614 ||
                ic >= 2616 && ic <= 2617 || ic == 2620 || ic >= 2622 && ic <= 2626 || ic >= 2631 && ic <= 2632 ||
                ic >= 2635 && ic <= 2637 || ic >= 2649 && ic <= 2652 || ic == 2654 || ic >= 2662 && ic <= 2676 ||
                ic >= 2689 && ic <= 2691 || ic >= 2693 && ic <= 2699 || ic == 2701 || ic >= 2703 && ic <= 2705 ||
                ic >= 2707 && ic <= 2728 || ic >= 2730 && ic <= 2736 || ic >= 2738 && ic <= 2739 || ic >= 2741 && ic <= 2745 ||
                ic >= 2748 && ic <= 2757 || ic >= 2759 && ic <= 2761 || ic >= 2763 && ic <= 2765 || ic == 2784 ||
                ic >= 2790 && ic <= 2799 || ic >= 2817 && ic <= 2819 || ic >= 2821 && ic <= 2828 || ic >= 2831 && ic <= 2832 ||
                ic >= 2835 && ic <= 2856 || ic >= 2858 && ic <= 2864 || ic >= 2866 && ic <= 2867 || ic >= 2870 && ic <= 2873 ||
                ic >= 2876 && ic <= 2883 || ic >= 2887 && ic <= 2888 || ic >= 2891 && ic <= 2893 || ic >= 2902 && ic <= 2903 ||
                ic >= 2908 && ic <= 2909 || ic >= 2911 && ic <= 2913 || ic >= 2918 && ic <= 2927 || ic >= 2946 && ic <= 2947 ||
                ic >= 2949 && ic <= 2954 || ic >= 2958 && ic <= 2960 || ic >= 2962 && ic <= 2965 || ic >= 2969 && ic <= 2970 ||
                ic == 2972 || ic >= 2974 && ic <= 2975 || ic >= 2979 && ic <= 2980 || ic >= 2984 && ic <= 2986 ||
                ic >= 2990 && ic <= 2997 || ic >= 2999 && ic <= 3001 || ic >= 3006 && ic <= 3010 || ic >= 3014 && ic <= 3016 ||
                ic >= 3018 && ic <= 3021 || ic == 3031 || ic >= 3047 && ic <= 3055 || ic >= 3073 && ic <= 3075 ||
                ic >= 3077 && ic <= 3084 || ic >= 3086 && ic <= 3088 || ic >= 3090 && ic <= 3112 || ic >= 3114 && ic <= 3123 ||
                ic >= 3125 && ic <= 3129 || ic >= 3134 && ic <= 3140 || ic >= 3142 && ic <= 3144 || ic >= 3146 && ic <= 3149 ||
                ic >= 3157 && ic <= 3158 || ic >= 3168 && ic <= 3169 || ic >= 3174 && ic <= 3183 || ic >= 3202 && ic <= 3203 ||
                ic >= 3205 && ic <= 3212 || ic >= 3214 && ic <= 3216 || ic >= 3218 && ic <= 3240 || ic >= 3242 && ic <= 3251 ||
                ic >= 3253 && ic <= 3257 || ic >= 3262 && ic <= 3268 || ic >= 3270 && ic <= 3272 || ic >= 3274 && ic <= 3277 ||
                ic >= 3285 && ic <= 3286 || ic == 3294 || ic >= 3296 && ic <= 3297 || ic >= 3302 && ic <= 3311 ||
                ic >= 3330 && ic <= 3331 || ic >= 3333 && ic <= 3340 || ic >= 3342 && ic <= 3344 || ic >= 3346 && ic <= 3368 ||
                ic >= 3370 && ic <= 3385 || ic >= 3390 && ic <= 3395 || ic >= 3398 && ic <= 3400 || ic >= 3402 && ic <= 3405 ||
                ic == 3415 || ic >= 3424 && ic <= 3425 || ic >= 3430 && ic <= 3439 || ic >= 3585 && ic <= 3630 ||
                ic >= 3632 && ic <= 3642 || ic >= 3648 && ic <= 3662 || ic >= 3664 && ic <= 3673 || ic >= 3713 && ic <= 3714 ||
                ic == 3716 || ic >= 3719 && ic <= 3720 || ic == 3722 || ic == 3725 ||
                ic >= 3732 && ic <= 3735 || ic >= 3737 && ic <= 3743 || ic >= 3745 && ic <= 3747 || ic == 3749 ||
                ic == 3751 || ic >= 3754 && ic <= 3755 || ic >= 3757 && ic <= 3758 || ic >= 3760 && ic <= 3769 ||
                ic >= 3771 && ic <= 3773 || ic >= 3776 && ic <= 3780 || ic == 3782 || ic >= 3784 && ic <= 3789 ||
                ic >= 3792 && ic <= 3801 || ic >= 3864 && ic <= 3865 || ic >= 3872 && ic <= 3881 || ic == 3893 ||
                ic == 3895 || ic == 3897 || ic >= 3902 && ic <= 3911 || ic >= 3913 && ic <= 3945 ||
                ic >= 3953 && ic <= 3972 || ic >= 3974 && ic <= 3979 || ic >= 3984 && ic <= 3989 || ic == 3991 ||
                ic >= 3993 && ic <= 4013 || ic >= 4017 && ic <= 4023 || ic == 4025 || ic >= 4256 && ic <= 4293 ||
                ic >= 4304 && ic <= 4342 || ic == 4352 || ic >= 4354 && ic <= 4355 || ic >= 4357 && ic <= 4359 ||
                ic == 4361 || ic >= 4363 && ic <= 4364 || ic >= 4366 && ic <= 4370 || ic == 4412 ||
                ic == 4414 || ic == 4416 || ic == 4428 || ic == 4430 || ic == 4432 ||
                ic >= 4436 && ic <= 4437 || ic == 4441 || ic >= 4447 && ic <= 4449 || ic == 4451 ||
                ic == 4453 || ic == 4455 || ic == 4457 || ic >= 4461 && ic <= 4462 ||
                ic >= 4466 && ic <= 4467 || ic == 4469 || ic == 4510 || ic == 4520 || ic == 4523 ||
                ic >= 4526 && ic <= 4527 || ic >= 4535 && ic <= 4536 || ic == 4538 || ic >= 4540 && ic <= 4546 ||
                ic == 4587 || ic == 4592 || ic == 4601 || ic >= 7680 && ic <= 7835 ||
                ic >= 7840 && ic <= 7929 || ic >= 7936 && ic <= 7957 || ic >= 7960 && ic <= 7965 || ic >= 7968 && ic <= 8005 ||
                ic >= 8008 && ic <= 8013 || ic >= 8016 && ic <= 8023 || ic == 8025 || ic == 8027 || ic == 8029 ||
                ic >= 8031 && ic <= 8061 || ic >= 8064 && ic <= 8116 || ic >= 8118 && ic <= 8124 || ic == 8126 ||
                ic >= 8130 && ic <= 8132 || ic >= 8134 && ic <= 8140 || ic >= 8144 && ic <= 8147 || ic >= 8150 && ic <= 8155 ||
                ic >= 8160 && ic <= 8172 || ic >= 8178 && ic <= 8180 || ic >= 8182 && ic <= 8188 || ic >= 8400 && ic <= 8412 ||
                ic == 8417 || ic == 8486 || ic >= 8490 && ic <= 8491 || ic == 8494 || ic >= 8576 && ic <= 8578 ||
                ic == 12293 || ic == 12295 || ic >= 12321 && ic <= 12335 || ic >= 12337 && ic <= 12341 ||
                ic >= 12353 && ic <= 12436 || ic >= 12441 && ic <= 12442 || ic >= 12445 && ic <= 12446 ||
                ic >= 12449 && ic <= 12538 || ic >= 12540 && ic <= 12542 || ic >= 12549 && ic <= 12588 ||
                ic >= 19968 && ic <= 40869 || ic >= 44032 && ic <= 55203;
        }


        /// <summary>
        /// Skips a quoted attribute value up to its closing quote and returns the character after it.
        /// Any other character is returned as it is.
        /// </summary>
        char SkipQuotedValue(StreamReader dtdReader, char c)
        {
            // Any character other than a single or double quote means there is no quoted value
            // here; it is handed back unchanged so callers can skip an unquoted token themselves.
            if (c != '"' && c != '\'')
                return c;
            // The value must close with the same kind of quote it opened with, so "it's" is
            // skipped whole and the apostrophe inside does not end it.
            char quote = c;
            // Reads at least once, so an empty value such as "" stops on its second quote right
            // away.
            do
                c = (char)dtdReader.Read();
            while (c != quote && !dtdReader.EndOfStream);
            // Returns the character after the closing quote, consuming it from the reader. If the
            // stream already ended, Read gives -1, which is returned cast to a char.
            return (char)dtdReader.Read();
        }

        /// <summary>
        /// Matching uses ordinal, case-sensitive string equality, and every entry with that name is
        /// visited, so attributes from separate ATTLIST declarations for one element are combined.
        /// An unknown name yields an empty list.
        /// </summary>
        internal List<string> GetTagAttributes(string tagname)
        {
            List<string> attributeslist = new List<string>();
            foreach (XmlTag_v2 element in taglist)
            {
                if (element.Name == tagname)
                {
                    // Whatever names each matching entry reports are merged in first-seen order.
                    List<string> attribs = element.GetAttributeNames();
                    foreach (string attrib in attribs)
                    {
                        // Contains is a linear search, so the list never holds a name twice; the
                        // cost grows with the number of attributes already collected.
                        if (!attributeslist.Contains(attrib))
                        {
                            attributeslist.Add(attrib);
                        }
                    }
                }
            }
            return attributeslist;
        }
    }
}
