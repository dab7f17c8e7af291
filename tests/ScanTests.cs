/*
 * Tests the XML scanning side of the filter. A fixed sample document is written to the temporary
 * folder and passed to XmlCommon's tag and entity scans, and the results are checked tag by tag
 * against the lines where each element opens and closes. Other tests check the StringBuilder
 * helpers for references, escapes, trimming and substrings, DtdProcessor's tag and attribute
 * lists, and the older XMLTagList merging and excerpt building. Each test makes its own files
 * through the TempFolderTest base (Folder, WriteFile), and every scan gets a fresh progress form
 * from Progress().
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using RentaZo.Common;
using Xunit;

namespace RentaZo.DocConverters.XML.Tests
{
    /// <summary>
    /// The sample file scans, the XML text helpers, the DTD reader and the legacy tag lists.
    /// </summary>
    public class ScanTests : TempFolderTest
    {
        const string Sample =
            "<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>\n" +
            "<!DOCTYPE doc [ <!ENTITY co \"Company\"> ]>\n" +
            "<doc>\n" +
            "  <p id=\"p1\" class='x'>Caf\u00e9 &amp; <b>bold</b> text<br/>\n" +
            "  &nbsp;&#65;&co;&#x42;&nbsp;</p>\n" +
            "  <!-- <fake> &fake; -->\n" +
            "  <li>unclosed\n" +
            "  <li>second <i\n" +
            "     lang=en>x</i> <![CDATA[ <notatag> ]]>\n" +
            "</doc>\n";

        static TaglistUpdateProcessForm Progress()
        {
            // The worker is set to report progress before the form is built around it, because
            // BackgroundWorker throws InvalidOperationException from ReportProgress when that flag
            // is off.
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            return new TaglistUpdateProcessForm(worker);
        }

        static Dictionary<string, XmlTag_v2> Tags(XmlTagList_v2 list)
        {
            // Keys keep the list's enumeration order, which the ordered name assertion depends on.
            // A name that appears twice in the list would make Add throw, so this also checks that
            // each tag is listed once.
            Dictionary<string, XmlTag_v2> tags = new Dictionary<string, XmlTag_v2>();
            foreach (XmlTag_v2 t in list)
                tags.Add(t.Name, t);
            return tags;
        }

        static int[] Occurences(XmlTag_v2 tag)
        {
            // Flattens occurrences into start,end pairs, so a tag seen twice gives four numbers:
            // li's pairs (7,10) and (8,10) become 7,10,8,10.
            List<int> lines = new List<int>();
            for (int i = 0; i < tag.GetOccurenceCount(); i++)
            {
                lines.Add(tag.GetOccurenceStart(i));
                lines.Add(tag.GetOccurenceEnd(i));
            }
            return lines.ToArray();
        }

        [Fact]
        public void TagListOfASampleFile()
        {
            string path = Path.Combine(Folder, "sample.xml");
            // Written in code page 28591 so the bytes agree with the file's own ISO-8859-1
            // declaration, while the scan is handed UTF-8 as the format's encoding.
            File.WriteAllText(path, Sample, Encoding.GetEncoding(28591));
            TaglistUpdateProcessForm progress = Progress();
            // MaxProgress is the file length in bytes, and the final assertion expects the scan to
            // move CurrentProgress to exactly that value.
            progress.MaxProgress = new FileInfo(path).Length;

            Dictionary<string, XmlTag_v2> tags = Tags(XmlCommon.GetTagList(path, Encoding.UTF8, progress, 0));

            // Names come in order of first appearance. The comment, the CDATA section and the
            // DOCTYPE add no tags, so fake and notatag are absent.
            Assert.Equal(new[] { "doc", "p", "b", "br", "li", "i" }, new List<string>(tags.Keys).ToArray());
            Assert.Equal(new[] { "id", "class" }, tags["p"].GetAttributeNames().ToArray());
            Assert.Equal(new[] { "lang" }, tags["i"].GetAttributeNames().ToArray());
            // Each pair is (start line, end line).
            Assert.Equal(new[] { 3, 10 }, Occurences(tags["doc"]));
            Assert.Equal(new[] { 4, 5 }, Occurences(tags["p"]));
            // A self-closing tag starts and ends on the same line.
            Assert.Equal(new[] { 4, 4 }, Occurences(tags["br"]));
            Assert.Equal(new[] { 8, 9 }, Occurences(tags["i"]));
            // elements left open end where their parent closes
            Assert.Equal(new[] { 7, 10, 8, 10 }, Occurences(tags["li"]));

            // inline: text right before the tag, or right after it closes
            Assert.False(tags["doc"].Inline || tags["p"].Inline);
            Assert.True(tags["b"].Inline);
            Assert.True(tags["br"].Inline);
            Assert.True(tags["li"].Inline);
            Assert.True(tags["i"].Inline);
            // Scanning the whole file has to report progress equal to its byte length.
            Assert.Equal(progress.MaxProgress, progress.CurrentProgress);

            // without a declaration the sample is read in the format's encoding
            File.WriteAllText(path, "<k\u0159\u00ed\u017e/>", Encoding.GetEncoding(1250));
            // Code page 1250 stores these letters as single bytes that are not valid UTF-8
            // sequences, so the name comes back intact only when the scan decodes with the
            // encoding it is given.
            Assert.Contains("k\u0159\u00ed\u017e", Tags(XmlCommon.GetTagList(path, Encoding.GetEncoding(1250), Progress(), 0)).Keys);
        }

        [Fact]
        public void EntityListOfASampleFileHasTheUnresolvedNamedEntities()
        {
            // Only references the document leaves unresolved are listed. Numeric ones, the
            // predefined &amp; and anything inside the comment are dropped, and co stays even
            // though the internal subset declares it. nbsp is used twice but listed once, ahead of
            // co, in order of first use.
            string path = WriteFile("sample.xml", Sample);
            List<XmlEntity_v2> entities = XmlCommon.GetEntityList(path, Encoding.UTF8, Progress(), 0);
            Assert.Equal(new[] { "nbsp", "co" }, entities.ConvertAll(e => e.Name).ToArray());
            // A file that cannot be found gives null, not an empty list.
            Assert.Null(XmlCommon.GetEntityList(Path.Combine(Folder, "missing.xml"), Encoding.UTF8, Progress(), 0));

            File.WriteAllText(path, "<p>&\u0451\u0436;</p>", Encoding.GetEncoding(1251));
            // Entity names are decoded with the given encoding, here Cyrillic letters from code
            // page 1251.
            Assert.Equal(new[] { "\u0451\u0436" }, XmlCommon.GetEntityList(path, Encoding.GetEncoding(1251), Progress(), 0).ConvertAll(e => e.Name).ToArray());
        }

        [Fact]
        public void SampleFilesTakeTheEncodingOfTheirDeclaration()
        {
            string latin = Path.Combine(Folder, "latin.xml");
            File.WriteAllText(latin, Sample, Encoding.GetEncoding(28591));
            XmlFilterConfiguration_v2 config = new XmlFilterConfiguration_v2("s");
            config.AddSampleFile(new[] { latin, WriteFile("plain.xml", "<doc encoding='x'/>") });
            // The latin file's declaration names ISO-8859-1, so 28591 is stored for it. plain.xml
            // has an encoding attribute on an element but no declaration, and gets 65001 (UTF-8).
            Assert.Equal(28591, config.GetStoredEncodingForFile(latin));
            Assert.Equal(65001, config.GetStoredEncodingForFile(Path.Combine(Folder, "plain.xml")));
        }

        [Fact]
        public void CharacterReferencesAndEscapes()
        {
            StringBuilder sb = new StringBuilder("a&#65;b&#x42;&nbsp;x&y&#67;");
            XmlCommon.ResolveCharacterReferences(sb);
            // Only numeric references are replaced, in decimal or hex: &#65; becomes A, &#x42;
            // becomes B, &#67; becomes C. &nbsp; and the bare & in x&y stay unchanged.
            Assert.Equal("aAbB&nbsp;x&yC", sb.ToString());
            Assert.Equal(-1, XmlCommon.ResolveCharacterReference("nbsp"));
            // A non-numeric name gives -1, but an uppercase X hex marker throws FormatException.
            Assert.Throws<FormatException>(() => XmlCommon.ResolveCharacterReference("#X41"));

            sb = new StringBuilder("<a href=\"x\">'&'\n</a>");
            XmlCommon.ReplaceXmlAttProhibitedChars(sb);
            // Every markup character is escaped, and the newline becomes &#xa; so that
            // attribute-value normalization does not turn it into a space.
            Assert.Equal("&lt;a href=&quot;x&quot;&gt;&apos;&amp;&apos;&#xa;&lt;/a&gt;", sb.ToString());
            sb = new StringBuilder("&lt;&quot;&apos;&gt;&amp;&amp;lt;");
            XmlCommon.ResolveXmlEntities(sb);
            // Entities are resolved in one pass, so &amp;lt; gives &lt; and not <.
            Assert.Equal("<\"'>&&lt;", sb.ToString());

            sb = new StringBuilder(" \t ab \n");
            XmlCommon.SBTrimStart(sb);
            // SBTrimStart removes the leading spaces and tab but leaves the trailing space and
            // newline, which SBTrim then removes.
            Assert.Equal("ab \n", sb.ToString());
            XmlCommon.SBTrim(sb);
            Assert.Equal("ab", sb.ToString());
            Assert.Equal("b", XmlCommon.SBSubstring(sb, 1, 1).ToString());
            // SBSubstring takes a start and a length. On "ab", (1,1) gives b, and (1,2) runs past
            // the end and throws the processing layer's noncritical exception.
            Assert.Throws<AsyncProcessingBase.ProcessingNoncriticalException>(() => XmlCommon.SBSubstring(sb, 1, 2));
            // The search starts at the given index, so the a at index 0 is not found from 1.
            Assert.Equal(-1, XmlCommon.SBIndexOf(sb, 'a', 1));
        }

        [Fact]
        public void DtdTagNamesAndAttributes()
        {
            // The DTD mixes a comment, an ATTLIST split across lines, several ATTLISTs for one
            // element, enumerations, NOTATION types, a quoted default containing a space, and
            // names with colons.
            string dtd = WriteFile("book.dtd",
                "<!-- book -->\n<!ELEMENT doc (p|list)*>\n" +
                "<!ATTLIST doc version CDATA #FIXED \"1 0\">\n" +
                "<!ATTLIST doc kind (a|b) #FIXED \"a\" n NOTATION (x) #FIXED 'x' level CDATA #IMPLIED>\n" +
                "<!ELEMENT p (#PCDATA)>\n" +
                "<!ATTLIST p id ID #IMPLIED\n" +
                "            align (left|right) \"left\"\n" +
                "            type NOTATION (gif|png) #REQUIRED>\n" +
                "<!ATTLIST p xml:lang CDATA #IMPLIED role CDATA 'no title'>\n" +
                "<!ELEMENT svg:rect EMPTY>\n" +
                "<!ELEMENT list EMPTY>\n");
            DtdProcessor processor = new DtdProcessor(dtd);

            Assert.True(processor.SuccessfulParse);
            Assert.Equal(new[] { "doc", "list", "p", "svg:rect" }, new SortedSet<string>(processor.FoundTagNames));
            // p's attributes come back in declaration order, merged across both of its ATTLIST
            // declarations.
            Assert.Equal(new[] { "id", "align", "type", "xml:lang", "role" }, processor.GetTagAttributes("p").ToArray());
            // All four of doc's declared attributes are kept, #FIXED ones included.
            Assert.Equal(new[] { "version", "kind", "n", "level" }, processor.GetTagAttributes("doc").ToArray());
            Assert.Empty(processor.GetTagAttributes("list"));

            // A name starting with a digit is not a valid XML name, so the parse fails.
            Assert.False(new DtdProcessor(WriteFile("bad.dtd", "<!ELEMENT 1doc EMPTY>\n")).SuccessfulParse);

            // a DTD that cannot be opened says so and reads as one without tags
            string shown = null;
            // Registered before the constructor runs, so the form raised for the missing file has
            // its caption recorded and is closed before it can hold up the test.
            UI.WhenShown<System.Windows.Forms.Form>(f => { shown = f.Text; f.Close(); });
            DtdProcessor missing = new DtdProcessor(Path.Combine(Folder, "missing.dtd"));
            Assert.Equal(AppDefines.AppName, shown);
            Assert.False(missing.SuccessfulParse);
            Assert.Empty(missing.FoundTagNames);
            Assert.Empty(missing.GetTagAttributes("p"));
        }

        [Fact]
        public void LegacyTagListsMergeTagsAndMakeExcerpts()
        {
            string source = WriteFile("source.xml", "<doc>\n<p a='1'>one\ntwo</p>\n<p b='2'>three</p>\n<q>\n</doc>\n");
            XMLTagList found = new XMLTagList();
            found.addTag("p", new[] { "a" }, 2, -1);
            found.addEndOccurence("p", 3);
            found.addTag("p", new[] { "a", "b" }, 4, 4);
            found.addTag("q", new string[0], 5, -1);
            Assert.Equal(new[] { "a", "b" }, found.getTag("p").getAtributes());

            XMLTagList merged = new XMLTagList();
            // Tags are merged together with the source file they were found in. The extra p, given
            // no file, only adds its attribute c to the existing p.
            merged.addTag(found.getTag("p"), source);
            merged.addTag(found.getTag("q"), source);
            merged.addTag(new XMLTag("p", new[] { "c" }, 1, 1), null);
            Assert.Equal(new[] { "a", "b", "c" }, merged.getTag("p").getAtributes());
            Assert.True(merged.contains("q"));

            merged.createOccurences(Encoding.UTF8);
            Assert.Equal(new object[] { "<p a='1'>one\n\rtwo</p>", "<p b='2'>three</p>" }, ((System.Collections.ArrayList)merged.getTag("p").getOccurenceStrings()[0]).ToArray());
            // q's end stayed -1, so its excerpt list holds a message saying the file could not be
            // parsed entirely.
            Assert.Equal("The file containing tag: q can not be parsed entirely!", ((System.Collections.ArrayList)merged.getTag("q").getOccurenceStrings()[0])[0]);

            XMLTag p = merged.getTag("p");
            p.getAttribute(0).setTranslated(true);
            // The three merged attribute names become handled attributes. Marking a as translated
            // beforehand does not make its handled copy translatable.
            merged.populateAttributes();
            Assert.Equal(3, p.getHandledAttributeCount());
            Assert.False(p.getHandledAttribute("a").getTranslatable());
            merged.clearHandledAttributes();
            Assert.Equal(0, p.getHandledAttributeCount());
            Assert.Equal("I", p.getTypeCode());
            p.setNontrans(true);
            Assert.Equal("N", p.getTypeCode());
        }
    }
}
