using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace RentaZo.Common
{
    /// <summary>
    /// The kind of the token that RentaZoXmlReader.Read last read.
    /// </summary>
    public enum RentaZoXmlReaderStates
    {
        None,
        Tag,
        Text,
        CharacterReference,
        Comment,
        CData,
        ProcessingInstruction,
        Declaration
    }

    /// <summary>
    /// Reads an XML, SGML or HTML-like file token by token: tags, text, character and entity
    /// references, comments, CDATA sections, processing instructions and declarations. It does not
    /// check that elements nest or close, and it reads references that no DTD declares.
    /// </summary>
    public class RentaZoXmlReader
    {
        private FileStream stream;
        private StreamReader reader;
        private int nextLine = 1;
        private int nextColumn = 1;

        private RentaZoXmlReaderStates state = RentaZoXmlReaderStates.None;
        private string name;
        private string fullValue;
        private ITag tag;
        private int tagBeginningLine;
        private int tagBeginningColumn;
        private int line = 1;

        /// <summary>
        /// The encoding that the file's XML declaration names.
        /// </summary>
        /// <param name="detectEncodingFromByteOrderMarks">When true, a file whose declaration names
        /// no encoding gets the encoding of its byte order mark, if it has one.</param>
        /// <returns>The encoding's name, or null (also when the file cannot be read).</returns>
        public static string DetermineEncoding(string filename, bool detectEncodingFromByteOrderMarks)
        {
            string head;
            Encoding found;
            try
            {
                using (StreamReader sr = new StreamReader(filename, Encoding.ASCII, true))
                {
                    char[] buffer = new char[1024];
                    head = new string(buffer, 0, sr.ReadBlock(buffer, 0, buffer.Length));
                    found = sr.CurrentEncoding;
                }
            }
            catch (IOException)
            {
                return null;
            }

            Match m = Regex.Match(head, "^\\s*<\\?xml\\s[^>]*?encoding\\s*=\\s*[\"']([^\"']+)[\"']");
            if (m.Success)
                return m.Groups[1].Value;
            if (detectEncodingFromByteOrderMarks && found != Encoding.ASCII)
                return found.WebName;
            return null;
        }

        /// <param name="detectEncodingFromByteOrderMarks">When true, a byte order mark at the
        /// start of the file overrides the given encoding.</param>
        public RentaZoXmlReader(string filename, Encoding encoding, bool detectEncodingFromByteOrderMarks)
        {
            stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            reader = new StreamReader(stream, encoding, detectEncodingFromByteOrderMarks);
        }

        public RentaZoXmlReaderStates State { get { return state; } }

        /// <summary>
        /// The tag's name for a tag, the text between '&amp;' and ';' for a reference.
        /// </summary>
        public string Name { get { return name; } }

        /// <summary>
        /// The whole text of the current token.
        /// </summary>
        public string FullValue { get { return fullValue; } }

        /// <summary>
        /// The current tag, or null when the current token is not a tag.
        /// </summary>
        public ITag Tag { get { return tag; } }

        /// <summary>
        /// The line (from 1) and column (from 1) of the '&lt;' that begins the current tag.
        /// </summary>
        public int TagBeginningLine { get { return tagBeginningLine; } }
        public int TagBeginningColumn { get { return tagBeginningColumn; } }

        /// <summary>
        /// The line (from 1) of the last character of the current token.
        /// </summary>
        public int Line { get { return line; } }

        /// <summary>
        /// How far the file has been read, in bytes.
        /// </summary>
        public long Position { get { return stream.Position; } }

        public bool EOF { get { return reader.Peek() < 0; } }

        public void Close()
        {
            reader.Close();
        }

        /// <summary>
        /// Reads the next token. At the end of the file the state is None.
        /// </summary>
        public void Read()
        {
            StringBuilder sb = new StringBuilder();
            name = null;
            tag = null;

            int c = reader.Peek();
            if (c < 0)
                state = RentaZoXmlReaderStates.None;
            else if (c == '<')
                ReadMarkup(sb);
            else if (c == '&')
                ReadReference(sb);
            else
                ReadText(sb);

            fullValue = sb.ToString();
        }

        private char Next(StringBuilder sb)
        {
            char c = (char)reader.Read();
            sb.Append(c);
            line = nextLine;
            if (c == '\n')
            {
                nextLine++;
                nextColumn = 1;
            }
            else
                nextColumn++;
            return c;
        }

        private void ReadUntil(StringBuilder sb, string end)
        {
            while (reader.Peek() >= 0 && !EndsWith(sb, end))
                Next(sb);
        }

        private static bool EndsWith(StringBuilder sb, string end)
        {
            return sb.Length >= end.Length && sb.ToString(sb.Length - end.Length, end.Length) == end;
        }

        private static bool IsNameStart(int c)
        {
            return c >= 0 && (char.IsLetter((char)c) || c == '_' || c == ':');
        }

        private static bool IsNameChar(int c)
        {
            return IsNameStart(c) || (c >= 0 && (char.IsDigit((char)c) || c == '-' || c == '.' || c == '#'));
        }

        private void SkipWhiteSpace(StringBuilder sb)
        {
            while (reader.Peek() >= 0 && char.IsWhiteSpace((char)reader.Peek()))
                Next(sb);
        }

        private string ReadWhile(StringBuilder sb, bool nameChars)
        {
            int start = sb.Length;
            int c = reader.Peek();
            while (c >= 0 && (nameChars ? IsNameChar(c) : !char.IsWhiteSpace((char)c) && c != '>'))
            {
                Next(sb);
                c = reader.Peek();
            }
            return sb.ToString(start, sb.Length - start);
        }

        private void ReadMarkup(StringBuilder sb)
        {
            int beginLine = nextLine;
            int beginColumn = nextColumn;
            Next(sb);
            int c = reader.Peek();
            if (c == '!')
            {
                Next(sb);
                if (reader.Peek() == '-')
                {
                    state = RentaZoXmlReaderStates.Comment;
                    ReadUntil(sb, "-->");
                }
                else if (reader.Peek() == '[')
                {
                    state = RentaZoXmlReaderStates.CData;
                    ReadUntil(sb, "]]>");
                }
                else
                {
                    state = RentaZoXmlReaderStates.Declaration;
                    ReadDeclaration(sb);
                }
            }
            else if (c == '?')
            {
                state = RentaZoXmlReaderStates.ProcessingInstruction;
                ReadUntil(sb, "?>");
            }
            else if (c == '/' || IsNameStart(c))
            {
                state = RentaZoXmlReaderStates.Tag;
                tagBeginningLine = beginLine;
                tagBeginningColumn = beginColumn;
                ReadTag(sb);
            }
            else
                ReadText(sb);
        }

        // The declaration ends at the first '>' outside quotes and outside its internal subset.
        private void ReadDeclaration(StringBuilder sb)
        {
            int depth = 0;
            char quote = '\0';
            while (reader.Peek() >= 0)
            {
                char c = Next(sb);
                if (quote != '\0')
                {
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '"' || c == '\'')
                    quote = c;
                else if (c == '[')
                    depth++;
                else if (c == ']')
                    depth--;
                else if (c == '>' && depth <= 0)
                    return;
            }
        }

        private void ReadTag(StringBuilder sb)
        {
            tag = new ITag();
            tag.Type = ITagType.OpenTag;
            if (reader.Peek() == '/')
            {
                Next(sb);
                tag.Type = ITagType.CloseTag;
            }
            tag.Name = ReadWhile(sb, true);
            name = tag.Name;

            List<Attr> attributes = new List<Attr>();
            while (true)
            {
                SkipWhiteSpace(sb);
                int c = reader.Peek();
                // An unclosed tag ends where the next one begins, or at the end of the file.
                if (c < 0 || c == '<')
                    break;
                if (c == '>')
                {
                    Next(sb);
                    break;
                }
                if (c == '/')
                {
                    Next(sb);
                    if (reader.Peek() == '>' && tag.Type == ITagType.OpenTag)
                        tag.Type = ITagType.StandAloneTag;
                    continue;
                }

                Attr att = new Attr();
                att.Name = ReadWhile(sb, true);
                if (att.Name.Length == 0)
                {
                    // not an attribute name: skip the character
                    Next(sb);
                    continue;
                }
                SkipWhiteSpace(sb);
                if (reader.Peek() == '=')
                {
                    Next(sb);
                    SkipWhiteSpace(sb);
                    c = reader.Peek();
                    if (c == '"' || c == '\'')
                    {
                        Next(sb);
                        int start = sb.Length;
                        while (reader.Peek() >= 0 && reader.Peek() != c)
                            Next(sb);
                        att.Value = sb.ToString(start, sb.Length - start);
                        if (reader.Peek() >= 0)
                            Next(sb);
                    }
                    else
                        att.Value = ReadWhile(sb, false);
                }
                if (tag.Type != ITagType.CloseTag)
                    attributes.Add(att);
            }
            tag.Attributes = attributes.ToArray();
        }

        private void ReadReference(StringBuilder sb)
        {
            Next(sb);
            string refname = ReadWhile(sb, true);
            if (refname.Length > 0 && reader.Peek() == ';')
            {
                Next(sb);
                state = RentaZoXmlReaderStates.CharacterReference;
                name = refname;
            }
            else
                ReadText(sb);
        }

        private void ReadText(StringBuilder sb)
        {
            state = RentaZoXmlReaderStates.Text;
            int c = reader.Peek();
            while (c >= 0 && c != '<' && c != '&')
            {
                Next(sb);
                c = reader.Peek();
            }
        }
    }
}
