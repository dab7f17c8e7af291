/*
 * Keeps a list of XMLTag entries keyed by tag name, and merges a repeated tag into the first entry
 * with that name instead of storing it twice. A scanner feeds the list through addTag with begin
 * and end line numbers, and calls addEndOccurence when it meets a closing tag. Sample files can be
 * attached per tag and later turned into text excerpts by createOccurences, which walks every tag.
 * populateAttributes and clearHandledAttributes likewise forward to each tag. Every lookup is a
 * linear scan comparing names with ==, so matching is ordinal and case-sensitive.
 */
using System;
using System.Text;
using System.Collections;
using System.Xml.Serialization;

namespace RentaZo.DocConverters.XML
{
    /// <summary>
    /// Serializable.
    /// This class represents a list of type-occurence pairs.
    /// Can contain XMLTags
    /// The type and occurence field can be stored externally.
    /// You can fetch the details by using the public methods.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(XMLAttribute))]
    [XmlInclude(typeof(XMLTag))]
    public class XMLTagList
    {
        /// <summary>
        /// Holds XMLTag objects only, since every method casts its items to XMLTag. It is public,
        /// so XmlSerializer writes it, and the XmlInclude attributes on the class name the types it
        /// may meet inside.
        /// </summary>
        public ArrayList tags;
        /// <summary>
        /// Private, so XmlSerializer leaves it out of XML output; it is set only through
        /// setSampleFile.
        /// </summary>
        private string sourcefile;

        /// <summary>
        /// Constructor.
        /// </summary>
        public XMLTagList()
        {
            tags = new ArrayList();
        }

        /// <summary>
        /// Adds a new tag to the list.
        /// The XML tag's data (name,atrributes) is given.
        /// If there is another tag with the same name 
        /// then the attributes will be added to that tag'
        /// list of attributes.
        /// </summary>
        /// <param name="name">Tag's name.</param>
        /// <param name="attributes">Tag's attributes.</param>
        /// <param name="beginline">Line number where the tag begins.</param>
        /// <param name="endline">Line number where the tag ends.</param>
        public void addTag(string name, string[] attributes, int beginline, int endline)
        {
            for (int i = 0; i < tags.Count; i++)
            {
                if (((XMLTag)tags[i]).getName() == name)
                {
                    ((XMLTag)tags[i]).addAttributes(attributes);
                    ((XMLTag)tags[i]).addOccurence(beginline, endline);
                    return;
                }
            }

            // First sighting of this name: the new tag's first occurrence slot holds the given
            // lines.
            tags.Add(new XMLTag(name, attributes, beginline, endline));
        }

        /// <summary>
        /// Adds a new tag to the list.
        /// </summary>
        /// <param name="tag">The XMLTag to add.</param>
        /// <param name="sourcefilename">If not null, it will be 
        /// added to the tag as a source file.</param>
        public void addTag(XMLTag tag,string sourcefilename)
        {
            // On a name match only the attribute names are merged, unless a source file is given.
            // In that case the file and the incoming tag's occurrence array are appended together,
            // which keeps sourcefiles and sourceoccurences at matching indexes for
            // createOccurences.
            for (int i = 0; i < tags.Count; i++)
            {
                if (((XMLTag)tags[i]).getName() == tag.getName())
                {
                    ((XMLTag)tags[i]).addAttributes(tag.getAtributes());
                    if (sourcefilename != null)
                    {
                        ((XMLTag)tags[i]).addSourceFile(sourcefilename);
                        ((XMLTag)tags[i]).addSourceOccurences(tag.getOccurences());
                    }
                    return;
                }
            }
            // For a new name, the tag's own occurrence array is paired with the file and becomes
            // its source occurrence at the same index as the file.
            if (sourcefilename != null)
            {
                tag.addSourceFile(sourcefilename);
                tag.addSourceOccurences(tag.getOccurences());
            }
            tags.Add(tag);
        }

        /// <summary>
        /// Adds a new tag to the list.
        /// </summary>
        /// <param name="tag">XMLTag to add</param>
        public void addTag(XMLTag tag)
        {
            // Appends without checking names, so a duplicate can be stored; getTag(string) and
            // contains then find only the first of them.
            tags.Add(tag);
        }

        /// <summary>
        /// Adds an end occurence.
        /// </summary>
        /// <param name="name">The name of the tag.</param>
        /// <param name="line">THe line where the tag ends.</param>
        public void addEndOccurence(string name, int line)
        {
            // There is no early return, so every entry with this name gets the end line. This
            // matters only when the name-blind addTag(XMLTag) has stored duplicates.
            for (int i = 0; i < tags.Count; i++)
            {
                if (((XMLTag)tags[i]).getName() == name)
                {
                    ((XMLTag)tags[i]).addEndOccurence(line);
                }
            }
        }

        /// <summary>
        /// Gets the number of XML tags stored in the list.
        /// </summary>
        /// <returns>The number of xml tags.</returns>
        public int getCount()
        {
            return tags.Count;
        }

        /// <summary>
        /// Gets the tag at the given index.
        /// </summary>
        /// <param name="i">Index.</param>
        /// <returns>The required XMLTag.</returns>
        public XMLTag getTag(int i)
        {
            // Negative indexes give null; an index at or past Count makes ArrayList throw
            // ArgumentOutOfRangeException.
            if (i >= 0)
            {
                return (XMLTag)tags[i];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the tag with the given name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>The required XMLTag.</returns>
        public XMLTag getTag(string name)
        {
            for (int i = 0; i < tags.Count; i++)
            {
                if (((XMLTag)tags[i]).getName() == name)
                {
                    return (XMLTag)tags[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Sets the sample file for this list.
        /// </summary>
        /// <param name="filename">The name of the file.</param>
        public void setSampleFile(string filename)
        {
            this.sourcefile = filename;
        }

        /// <summary>
        /// Gets the sample files name.
        /// </summary>
        /// <returns>The name of the sample file.</returns>
        public string getSampleFile()
        {
            return sourcefile;
        }

        /// <summary>
        /// Creates the occurences of all tags in the list.
        /// </summary>
        /// <param name="ocEnc">The encoding.</param>
        public void createOccurences(System.Text.Encoding ocEnc)
        {
            // Each tag opens and reads its own source files, so this does file I/O once per tag
            // and file pair.
            for (int i = 0; i < tags.Count; i++)
            {
                ((XMLTag)tags[i]).createOccurences(ocEnc);
            }
        }

        /// <summary>
        /// Does this TagList contain such tag?
        /// </summary>
        /// <param name="name">The tag's name.</param>
        /// <returns>true, if it is found.</returns>
        public bool contains(string name)
        {
            for (int i = 0; i < tags.Count; i++)
            {
                if(((XMLTag)tags[i]).getName()==name)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the tag at the given index.
        /// </summary>
        /// <param name="idx">The index.</param>
        public void removeTag(int idx)
        {
            // The index must be in range, otherwise ArrayList throws.
            tags.RemoveAt(idx);
        }

        /// <summary>
        /// Method to default the attributes.
        /// </summary>
        public void populateAttributes()
        {
            for (int i = 0; i < tags.Count; i++)
            {
                ((XMLTag)tags[i]).populateAttributes();
            }
        }

        /// <summary>
        /// Method to clear the attributes for the tags in the list.
        /// </summary>
        public void clearHandledAttributes()
        {
            for (int i = 0; i < tags.Count; i++)
            {
                ((XMLTag)tags[i]).clearHandledAttributes();
            }
        }

    }
}
