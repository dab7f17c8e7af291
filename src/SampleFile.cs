/*
 * Represents one sample file with its code page and caches what scanning it yields: a tag list,
 * the raw lines and an entity list. Save and Load write and read the path and code page as
 * attributes of a SampleFile element. ReadTagList and ReadEntityList fill the caches through
 * XmlCommon while reporting to a progress form. The tag query methods then look tags up by name,
 * always using the first match.
 */
using System;
using System.Collections.Generic;
using System.Text;
using RentaZo.Common;
using System.Xml;
using System.IO;

namespace RentaZo.DocConverters.XML
{
    [Serializable]
    class SampleFile
    {
        private const string Tag_SampleFile = "SampleFile";
        private const string Att_Path = "path";
        private const string Att_Encoding = "encoding";

        private int encodingKey = 0;
        private string path = "";

        private XmlTagList_v2 tags = new XmlTagList_v2();
        /// <summary>
        /// Raw lines in file order, used by GetTagOccurence to rebuild source text.
        /// </summary>
        private List<string> cachedLines = new List<string>();
        [NonSerialized]
        private List<XmlEntity_v2> entities = new List<XmlEntity_v2>();

        /// <summary>
        /// Set until a tag scan succeeds and set again whenever the code page changes, so
        /// ReadTagList rescans only then.
        /// </summary>
        private bool dirty = true;

        public SampleFile(string path)
        {
            this.path = path;

            string enc = RentaZoXmlReader.DetermineEncoding(path, false);
            Encoding encoding;
            if (enc != null)
                encoding = Encoding.GetEncoding(enc);
            else
                encoding = Encoding.UTF8;

            // StreamReader detects a byte order mark only on its first read, so one character is
            // read before CurrentEncoding is taken; without a mark the encoding chosen above
            // stays.
            using (StreamReader sr = new StreamReader(path, encoding, true))
            {
                sr.Read();
                encodingKey = sr.CurrentEncoding.CodePage;
            }
        }

        /// <summary>
        /// Takes the code page as given; the file is not opened.
        /// </summary>
        public SampleFile(string path, int encodingKey)
        {
            this.path = path;
            this.encodingKey = encodingKey;
        }

        public string Path 
        {
            get { return path; }
        }

        public int EncodingKey
        {
            get { return encodingKey; }
            set
            {
                // Called for its exception only: an unknown code page throws here, before the
                // field or dirty flag changes.
                Encoding.GetEncoding(value);

                if (encodingKey != value)
                    dirty = true;

                encodingKey = value;
            }
        }

        public void Save(XmlTextWriter config)
        {
            config.WriteStartElement(Tag_SampleFile);
            config.WriteAttributeString(Att_Path, path);
            config.WriteAttributeString(Att_Encoding, encodingKey.ToString());
            config.WriteEndElement();
        }


        /// <summary>
        /// Expects the reader on a SampleFile element; returns null if it is elsewhere or either
        /// attribute is missing, and int.Parse throws on a nonnumeric code page.
        /// </summary>
        public static SampleFile Load(XmlReader config, XmlFilterConfiguration_v2.XmlConfigVersion version)
        {
            if (config.Name != Tag_SampleFile || config.NodeType != XmlNodeType.Element)
                return null;

            string path = "";
            int encodingKey = -1;

            if(config.MoveToAttribute(Att_Path))
                path = config.Value;
            else 
                return null;

            if (config.MoveToAttribute(Att_Encoding))
                encodingKey = int.Parse(config.Value);
            else
                return null;

            // Moves off the attribute to the following node so the caller can keep reading.
            config.Read();

            return new SampleFile(path, encodingKey);
        }


        /// <summary>
        /// A cancelled scan returns true but keeps the old tags and leaves dirty set, so the next
        /// call rescans; a null list returns false, also leaving dirty set.
        /// </summary>
        internal bool ReadTagList(TaglistUpdateProcessForm tupf)
        {
            if (!dirty)
                return true;

            long progress = tupf.CurrentProgress;

            XmlTagList_v2 list = XmlCommon.GetTagList(path, Encoding.GetEncoding(encodingKey), tupf, progress);

            if (!tupf.IsCancelling)
            {
                ReadCachedLines();

                if (list != null)
                    tags = list;
                else
                    return false;

                dirty = false;
            }

            return true;
        }

        /// <summary>
        /// If opening fails, the earlier lines remain because Clear runs after the reader is
        /// created; a failure mid-read keeps the lines read so far.
        /// </summary>
        private void ReadCachedLines()
        {
            try
            {
                StreamReader sr = new StreamReader(path, Encoding.GetEncoding(encodingKey));
                cachedLines.Clear();

                using (sr)
                {
                    while (!sr.EndOfStream)
                        cachedLines.Add(sr.ReadLine());
                }
            }
            catch
            {
                //it will not break anything, only show occurences
                //this is not core function!
            }
        }


        internal List<string> GetTagNames()
        {
            List<string> names = new List<string>();

            foreach (XmlTag_v2 tag in tags)
            {
                if (!names.Contains(tag.Name))
                    names.Add(tag.Name);
            }
            return names;
        }

        /// <summary>
        /// Uses only the first tag with the name; unknown names give an empty list, as the later
        /// lookups give 0 or false.
        /// </summary>
        internal List<string> GetTagAttributes(string name)
        {
            foreach (XmlTag_v2 tag in tags)
            {
                if (tag.Name == name)
                    return tag.GetAttributeNames();
            }
            return new List<string>();
        }

        internal int GetTagOccurenceCount(string tagname)
        {
            foreach (XmlTag_v2 tag in tags)
            {
                if (tag.Name == tagname)
                    return tag.GetOccurenceCount();
            }
            return 0;
        }

        /// <summary>
        /// start and end act as 1-based inclusive line numbers: start 3, end 5 joins cachedLines[2]
        /// to [4] with newlines. An unknown tag gives an empty string.
        /// </summary>
        internal string GetTagOccurence(string tagname, int idx)
        {
            foreach (XmlTag_v2 tag in tags)
            {
                if (tag.Name == tagname)
                {
                    int start = tag.GetOccurenceStart(idx);
                    int end = tag.GetOccurenceEnd(idx);

                    StringBuilder sb = new StringBuilder();

                    for (int i = start - 1; i < end; i++)
                    {
                        if (i >= start)
                            sb.Append('\n');
                        sb.Append(cachedLines[i]);
                    }

                    return sb.ToString();
                }
            }

            return "";
        }

        internal int GetSameOccurenceCount(string tagname, int idx)
        {
            foreach (XmlTag_v2 tag in tags)
            {
                if (tag.Name == tagname)
                    return tag.GetSameOccurenceCount(idx);
            }
            return 0;
        }

        /// <summary>
        /// No dirty check here, so every call rescans. A cancelled scan keeps the old entities and
        /// returns true; a null result clears them and returns false.
        /// </summary>
        internal bool ReadEntityList(TaglistUpdateProcessForm tupf)
        {
            long progress = tupf.CurrentProgress;
            List<XmlEntity_v2> list = XmlCommon.GetEntityList(path, Encoding.GetEncoding(encodingKey), tupf, progress);

            if (!tupf.IsCancelling)
            {
                if (list != null)
                    entities = list;
                else
                {
                    entities.Clear();
                    return false;
                }
            }
            return true;
        }

        internal List<string> GetEntities()
        {
            List<string> ents = new List<string>();

            foreach (XmlEntity_v2 E in entities)
            {
                if (!ents.Contains(E.Name))
                    ents.Add(E.Name);
            }
            return ents;
        }

        internal bool GetInlineHeuristiForTag(string tagname)
        {
            foreach (XmlTag_v2 tag in tags)
            {
                if (tag.Name == tagname)
                    return tag.Inline;
            }

            return false;
        }

        /// <summary>
        /// File length in bytes, or 0 for a missing file.
        /// </summary>
        internal long GetTagListUpdateMaxProgress()
        {
            FileInfo fi = new FileInfo(path);

            if(!fi.Exists)
                return 0;

            return fi.Length;
        }
    }
}
