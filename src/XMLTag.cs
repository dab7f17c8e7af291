/*
 * Describes one XML tag name as found in sample documents: its attribute names, up to 16 begin/end
 * line pairs, its type flags and the attributes chosen for handling. A scanner fills the
 * occurrences through addOccurence and closes them through addEndOccurence as it walks a document.
 * Source files and their occurrence arrays are added in pairs. createOccurences then reads each
 * file to build per-file lists of text excerpts, which getOccurenceStrings and getOccurenceFiles
 * expose at matching indexes. The handled-attribute list is filled by populateAttributes or
 * addHandledAtt and emptied by resetHandledAttributes or clearHandledAttributes.
 */
using System;
using System.Text;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace RentaZo.DocConverters.XML
{
    /// <summary>
    /// Serializable.
    /// This class represents a tag.
    /// Contains the name, a list of attributes and occurences of the tag.
    /// Can contain source files and source occurences that are
    /// details of the occurences in those files.
    /// Supports attribute filtering: you can specify the used and/or
    /// unused attributes of a tag.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(XMLAttribute))]
    public class XMLTag
    {
        /// <summary>
        /// The public fields are what XmlSerializer writes; the private lists and the occurrence
        /// array are left out of XML output.
        /// </summary>
        public string name;
        public bool nontrans;
        public bool structural;
        /// <summary>
        /// Every constructor starts inline as true, so a fresh tag reports type code I.
        /// </summary>
        public bool inline;
        public bool placeholder;
        /// <summary>
        /// File names added by addSourceFile; entry k pairs with entry k of sourceoccurences.
        /// </summary>
        private ArrayList sourcefiles;
        /// <summary>
        /// Every attribute name seen on this tag, kept free of duplicates when names arrive through
        /// addAttributes.
        /// </summary>
        private ArrayList atts;
        /// <summary>
        /// Attributes picked for handling. When populateAttributes fills it, its entries are the
        /// same XMLAttribute objects held in atts, so a flag changed through one list shows in the
        /// other.
        /// </summary>
        public ArrayList handledatts;
        /// <summary>
        /// Sixteen rows of [begin line, end line]. A begin of 0 marks a free slot and ends the
        /// list, and an end of -1 marks a tag not yet closed.
        /// </summary>
        private int[,] occurences;
        /// <summary>
        /// One int[,] per source file, in the same 16x2 layout as occurences.
        /// </summary>
        private ArrayList sourceoccurences;
        /// <summary>
        /// Filled by createOccurences with one ArrayList of excerpt strings per source file, in
        /// sourcefiles order.
        /// </summary>
        private ArrayList occurencelistperfile;

        /// <summary>
        /// Constructor.
        /// </summary>
        public XMLTag()
        {
            inline = true;
            nontrans = false;
            structural = false;
            placeholder = false;
            atts = new ArrayList();
            handledatts = new ArrayList();
            sourcefiles = new ArrayList();
            sourceoccurences = new ArrayList();
            occurencelistperfile = new ArrayList();
            occurences = new int[16, 2];
        }

        /// <summary>
        /// Constructor that specifies the name.
        /// </summary>
        /// <param name="name">The name of the tag.</param>
        public XMLTag(string name)
        {
            this.name = name;
            this.inline = true;
            nontrans = false;
            structural = false;
            placeholder = false;
            atts = new ArrayList();
            handledatts = new ArrayList();
            sourcefiles = new ArrayList();
            sourceoccurences = new ArrayList();
            occurencelistperfile = new ArrayList();
            occurences = new int[16, 2];
        }

        /// <summary>
        /// Constructor that specifies the name, attributes, and 
        /// one of the occurences.
        /// </summary>
        /// <param name="name">The name of the tag.</param>
        /// <param name="attributes">The tag's attributes</param>
        /// <param name="begline">Begin line.</param>
        /// <param name="endline">End line</param>
        public XMLTag(string name, string[] attributes, int begline, int endline)
        {
            inline = true;
            nontrans = false;
            structural = false;
            placeholder = false;
            
            atts = new ArrayList();
            handledatts = new ArrayList();
            sourcefiles = new ArrayList();
            sourceoccurences = new ArrayList();
            occurencelistperfile = new ArrayList();
            this.name = name;
            occurences = new int[16, 2];
            // The first slot records this sighting; later sightings go through addOccurence.
            occurences[0, 0] = begline;
            occurences[0, 1] = endline;
            // attributes must not be null; each name becomes an XMLAttribute with all flags off.
            for (int i = 0; i < attributes.Length; i++)
            {
                atts.Add(new XMLAttribute(attributes[i]));
            }
        }

        /// <summary>
        /// Adds the given attributes to the tag.
        /// </summary>
        /// <param name="attributes">The string array
        /// containing attribute names.</param>
        public void addAttributes(string[] attributes)
        {
            // Names already present are skipped, so merging the same tag twice leaves one
            // attribute per name. Example: existing {id} and given {id, lang} give {id, lang}.
            for (int i = 0; i < attributes.Length; i++)
            {
                bool found = false;
                for (int j = 0; j < atts.Count; j++)
                {
                    if (((XMLAttribute)atts[j]).getName() == attributes[i])
                        found = true;
                }
                if (!found)
                {
                    atts.Add(new XMLAttribute(attributes[i]));
                }
            }
        }

        /// <summary>
        /// Adds an occurence to the tag.
        /// This contains the line, the tag begins in 
        /// the document, and the line where it ends.
        /// If the end is given as the begin (that is,
        /// the tag does not have an end) then -1 should
        /// be specified.
        /// </summary>
        /// <param name="beginline">Line where the tag begins.</param>
        /// <param name="endline">Line where the tag ends.</param>
        public void addOccurence(int beginline, int endline)
        {
            // Takes the first slot whose begin is 0. Once all 16 slots are used, the pair is
            // dropped without notice. A begin line of 0 would leave the slot looking free.
            for (int i = 0; i < 16; i++)
            {
                if (occurences[i, 0] == 0)
                {
                    occurences[i, 0] = beginline;
                    occurences[i, 1] = endline;
                    return;
                }
            }
        }

        /// <summary>
        /// Sends an end occurence of a tag.
        /// The end occurence describes a line
        /// where the matching tag ends within
        /// the document. THis line is recorded
        /// in the occurences of the tag.
        /// </summary>
        /// <param name="line">Line of the matching
        /// tag's end.</param>
        public void addEndOccurence(int line)
        {
            for (int i = 15; i >= 0; i--)
            {
                if (occurences[i, 0] != 0 && occurences[i, 1] == -1)
                {
                    occurences[i, 1] = line;
                    return;
                }
            }
        }

        /// <summary>
        /// Gets the name of the tag.
        /// </summary>
        /// <returns>The name as a string.</returns>
        public string getName()
        {
            return this.name;
        }

        /// <summary>
        /// Gets an array of strings containing
        /// the names of the attributes.
        /// </summary>
        /// <returns>An array of attribute names.</returns>
        public string[] getAtributes()
        {
            string[] newatts = new string[atts.Count];
            for (int i = 0; i < atts.Count; i++)
            {
                newatts[i] = ((XMLAttribute)atts[i]).getName();
            }
            return newatts;
        }

        /// <summary>
        /// Adds a source file to the tag.
        /// Source files are the 'displayable' files
        /// with their occurences that should be
        /// displayed in the sample file list.
        /// </summary>
        /// <param name="name">The name of the file.</param>
        public void addSourceFile(string name)
        {
            sourcefiles.Add(name);
        }

        /// <summary>
        /// Adds the given source occurence to this tag.
        /// This source occurence is an int[,] array in the form
        /// occ[n,0] = beginline, occ[n,1] = endline.
        /// A source occurence always corresponds to a source file
        /// that was added with the addSourceFile method.
        /// </summary>
        /// <param name="occ">The occurence.</param>
        public void addSourceOccurences(int[,] occ)
        {
            sourceoccurences.Add(occ);
        }

        /// <summary>
        /// Gets the local occurences of the tag.
        /// This shows the position of the tag within the xml document
        /// of the <b>template.</b>. Source occurences are array of lines.
        /// </summary>
        /// <returns>An array of 16x2 ints.</returns>
        public int[,] getOccurences()
        {
            // Returns the array held by this tag, so a caller that writes into it changes this
            // tag's occurrences.
            return occurences;
        }

        /// <summary>
        /// Gets a local occurence for the tag.
        /// </summary>
        /// <param name="idx">Index of the local occurence.</param>
        /// <returns>The local occurence at that index.</returns>
        public int[,] getSourceOccurence(int idx)
        {
            // Out-of-range indexes give null instead of throwing.
            if (idx < 0 || idx >= sourceoccurences.Count)
            {
                return null;
            }
            else
            {
                return (int[,])sourceoccurences[idx];
            }
        }

        /// <summary>
        /// Creates the occurences of this tag, according
        /// to the source files/source occurences given.
        /// Creates occurenelistperfile. The occurence list gives
        /// a filename-occurenelist-pair, so that for every document
        /// (source file) a different list is needed.
        /// </summary>
        /// <param name="ocEnc">The encoding.</param>
        public void createOccurences(System.Text.Encoding ocEnc)
        {
            //For all samples we have stored: 
            for (int k = 0; k < sourcefiles.Count; k++)
            {
                //We open the sample file.
                StreamReader sr = new StreamReader(((String)sourcefiles[k]), ocEnc, false);
                
                //This will hold the occurences.
                ArrayList filelist = new ArrayList();
                
                //Process all occurences in the source occurences list(the lines of the tag)
                for (int i = 0; ((int[,])sourceoccurences[k])[i, 0] != 0; i++)
                {
                    // The base stream is set back to position 0 before each occurrence is located
                    // by counting lines.
                    sr.BaseStream.Position = 0;
                    sr.DiscardBufferedData();
                    int begstr = ((int[,])sourceoccurences[k])[i, 0];
                    int endstr = ((int[,])sourceoccurences[k])[i, 1];

                    //In this loop we skip the lines that are NOT occuring in this ocurence.
                    for (int j = 1; j < begstr; j++)
                    {
                        sr.ReadLine();
                    }

                    //This loop adds each line in the occurence to a stringbuilder.
                    StringBuilder aLine = new StringBuilder();
                    // Reads endstr - begstr + 1 lines and joins them with a separator between
                    // lines but none after the last. Example: begin 4 and end 6 read three lines
                    // with two separators. An unclosed occurrence with begin 4 and end -1 gives a
                    // count of -4, so nothing is read.
                    for (int j = 1; j <= endstr - begstr + 1; j++)
                    {
                        aLine.Append(sr.ReadLine());
                        if (j != (endstr - begstr + 1))
                            aLine.Append("\n\r");
                    }
                    // An empty excerpt is replaced by a notice naming the tag. This happens for an
                    // unclosed tag, a single empty line, or reading past the end of the file,
                    // where ReadLine returns null and nothing is appended.
                    if (aLine.Length == 0)
                    {
                        aLine.Length = 0;
                        aLine.Append("The file containing tag: " + name + " can not be parsed entirely!");
                    }

                    //We add this line to the filelist ArrayList.
                    filelist.Add(aLine.ToString());
                    
                    //We dont want do process more than 16 occurences.
                    if (i + 1 == 16)
                        break;
                }
                //We close the sample file.
                sr.Close();
                
                //We add this filelist to the occurencelistperfile
                occurencelistperfile.Add(filelist);
            }
        }

        /// <summary>
        /// Gets the type code of the tag.
        /// </summary>
        /// <returns>A string shorthning.</returns>
        public string getTypeCode()
        {
            // Flags are checked in a fixed order, so the first true one wins: nontrans gives N,
            // then structural gives S, then inline gives I, or IP when placeholder is also set.
            // Example: nontrans and inline both true give N. Placeholder alone, with inline false,
            // gives an empty string.
            if (nontrans)
                return "N";
            else if (structural)
                return "S";
            else if (inline)
            {
                if (placeholder)
                    return "IP";
                else
                    return "I";
            }
            else
                return "";
        }

        /// <summary>
        /// Gets the attribute at the given index.
        /// </summary>
        /// <param name="i">The index.</param>
        /// <returns>The attribute.</returns>
        public XMLAttribute getAttribute(int i)
        {
            // Negative gives null; an index past the end makes ArrayList throw.
            if (i >= 0)
            {
                return (XMLAttribute)atts[i];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Does this tag contain the sought used attribute?
        /// </summary>
        /// <param name="name">The name of the attribute</param>
        /// <returns>true, if there it was.</returns>
        public bool containsHandledAttribute(string name)
        {
            // The name match is ordinal and case-sensitive.
            for (int i = 0; i < handledatts.Count; i++)
            {
                if (((XMLAttribute)handledatts[i]).getName() == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds a used attribute to the Tag.
        /// </summary>
        /// <param name="att">The attribute.</param>
        public void addHandledAtt(XMLAttribute att)
        {
            // An attribute whose name is already handled is skipped, so the first object added for
            // a name stays in the list.
            bool found = false;
            for (int i = 0; i < handledatts.Count; i++)
            {
                if (((XMLAttribute)handledatts[i]).getName() == att.getName())
                {
                    found = true;
                }
            }
            if (!found)
            {
                handledatts.Add(att);
            }
        }

        /// <summary>
        /// Gets the number of the used attributes of the tag.
        /// </summary>
        /// <returns>The number of the used attributes.</returns>
        public int getHandledAttributeCount()
        {
            return handledatts.Count;
        }

        /// <summary>
        /// Removes the used attribute at the given index.
        /// </summary>
        /// <param name="i">The index.</param>
        public void removeHandledAttribute(int i)
        {
            handledatts.RemoveAt(i);
        }

        /// <summary>
        /// Gets the used attribute at the given index.
        /// </summary>
        /// <param name="i">The index.</param>
        /// <returns>The attribute.</returns>
        public XMLAttribute getHandledAttribute(int i)
        {
            // Same rule as getAttribute: negative gives null, and an index past the end throws.
            if (i >= 0)
            {
                return (XMLAttribute)handledatts[i];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the used attribute with the given name.
        /// </summary>
        /// <param name="name">The name of the used attribute sought.</param>
        /// <returns>The attribute.</returns>
        public XMLAttribute getHandledAttribute(string name)
        {
            for (int i = 0; i < handledatts.Count; i++)
            {
                if (((XMLAttribute)handledatts[i]).getName() == name)
                {
                    return (XMLAttribute)handledatts[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Resets all used attributes.
        /// </summary>
        public void resetHandledAttributes()
        {
            // Replaces the list instead of clearing it, so a reference taken earlier through the
            // public handledatts field keeps the old entries.
            handledatts = new ArrayList();
        }

        /// <summary>
        /// Returns the occurence lists per sample file.
        /// Each item is a list of strings holding the
        /// occurences found in one source file.
        /// </summary>
        /// <returns>An ArrayList of tag-samples.</returns>
        public ArrayList getOccurenceStrings()
        {
            // Empty until createOccurences runs; item k belongs to file k of getOccurenceFiles.
            return this.occurencelistperfile;
        }

        /// <summary>
        /// Gets a list of the source files for this tag.
        /// This means the list of files that were available
        /// for extracting occurences for this tag.
        /// </summary>
        /// <returns>an ArrayList of filenames.</returns>
        public ArrayList getOccurenceFiles()
        {
            return this.sourcefiles;
        }

        /// <summary>
        /// Defaults the attibutes.
        /// </summary>
        public void populateAttributes()
        {
            // Marks every attribute non-translatable and adds it to the handled list. Names
            // already handled are not added again, so a repeated call adds nothing new but still
            // resets translatable on every attribute in atts.
            for (int i = 0; i < atts.Count; i++)
            {
                ((XMLAttribute)atts[i]).setTranslated(false);
                addHandledAtt((XMLAttribute)atts[i]);
            }
        }

        /// <summary>
        /// Empties the used attributes list.
        /// </summary>
        public void clearHandledAttributes()
        {
            this.handledatts = new ArrayList();
        }

        /// <summary>
        /// This method returns true if the tag is
        /// non-translatable.
        /// </summary>
        /// <returns>True, if the tag is nontrans type.</returns>
        public bool getNontrans()
        {
            return nontrans;
        }

        /// <summary>
        /// This method sets the nontranslatable attribute to
        /// the given boolean value.
        /// </summary>
        /// <param name="nontrans">Given boolean value for nontrans</param>
        public void setNontrans(bool nontrans)
        {
            this.nontrans = nontrans;
        }

        /// <summary>
        /// This method returns true if the tag is
        /// structural.
        /// </summary>
        /// <returns>True, if the tag is structural type.</returns>
        public bool getStructural()
        {
            return structural;
        }

        /// <summary>
        /// This method sets the structural attribute to
        /// the given boolean value.
        /// </summary>
        /// <param name="structural">Given boolean value for structural</param>
        public void setStructural(bool structural)
        {
            this.structural = structural;
        }

        /// <summary>
        /// This method returns true if the tag is
        /// inline.
        /// </summary>
        /// <returns>True, if the tag is inline type.</returns>
        public bool getInline()
        {
            return inline;
        }

        /// <summary>
        /// This method sets the inline attribute to
        /// the given boolean value.
        /// </summary>
        /// <param name="inline">Given boolean value for inline</param>
        public void setInline(bool inline)
        {
            this.inline = inline;
        }

        /// <summary>
        /// This method returns true if the tag is
        /// placeholder.
        /// </summary>
        /// <returns>True, if the tag is placeholder type.</returns>
        public bool getPlaceholder()
        {
            return placeholder;
        }
        
        /// <summary>
        /// This method sets the placeholder attribute to
        /// the given boolean value.
        /// </summary>
        /// <param name="placeholder">Given boolean value for placeholder</param>
        public void setPlaceholder(bool placeholder)
        {
            this.placeholder = placeholder;
        }
    }
}
