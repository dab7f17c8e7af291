/*
 * Tests how filter formats are kept on disk. The current XmlFilterConfiguration_v2 is saved as
 * named XML in the configs folder. The older XMLFilterConfiguration is written as binary .mxbf
 * files in a shared application-data folder, or as .mxf XML. Tests build a format, store it
 * through StoreFormat, read it back through GetFilterConfigurations and compare Save output, then
 * run export, import, delete, migration and conversion in both directions. Legacy files land
 * outside the temporary folder, so those tests use GUID-suffixed names and delete them in finally
 * blocks.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Xunit;

namespace RentaZo.DocConverters.XML.Tests
{
    /// <summary>
    /// Stored formats (NAME.xml in ConfigsPath) and the legacy formats (.mxbf, .mxf).
    /// </summary>
    public class StoredFormatTests : TempFolderTest
    {
        // where the legacy formats live; each test removes the ones it writes
        static readonly string LegacyFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\RentaZo\XML Formats";

        static XMLFilterConfiguration Legacy(string name)
        {
            // Builds a legacy format that touches every field migration has to carry: a
            // placeholder b with a translatable, filtered href; a nontranslatable block p; a
            // character entity and one with no character (-1); and entity groups 0 and 3. eacute
            // is never added by hand, so lookups for it are answered through the selected groups.
            // The DTD path is the name plus .dtd, which the legacy listings are checked for.
            XMLFilterConfiguration legacy = new XMLFilterConfiguration(name, name + ".dtd");
            legacy.SupportsXmlCommands = false;
            legacy.SupportsBasicFormating = true;
            XMLTag b = new XMLTag("b");
            b.placeholder = true;
            XMLAttribute href = new XMLAttribute("href");
            href.translatable = true;
            href.filtered = true;
            b.addHandledAtt(href);
            legacy.tlHandled.addTag(b);
            XMLTag p = new XMLTag("p");
            p.inline = false;
            p.nontrans = true;
            legacy.tlHandled.addTag(p);
            legacy.elHandled.addEntity("myamp", "&", 38);
            legacy.elHandled.addEntity("logo", "", -1);
            legacy.entitygroupes.Add(0);
            legacy.entitygroupes.Add(3);
            return legacy;
        }

        static string[] StoredNames()
        {
            // Sorted so the assertions do not depend on the order in which the folder is listed.
            string[] names = XmlFilterConfiguration_v2.GetFilterConfigurations().ConvertAll(c => c.Name).ToArray();
            Array.Sort(names);
            return names;
        }

        static string Saved(XmlFilterConfiguration_v2 config)
        {
            // Save output is the comparison key: two formats count as equal when they serialize to
            // the same text.
            StringBuilder sb = new StringBuilder();
            config.Save(sb);
            return sb.ToString();
        }

        [Fact]
        public void SavedFormatReadsBackWithEverySetting()
        {
            string sample = WriteFile("sample.xml", "<doc/>");
            XmlFilterConfiguration_v2 config = StoreFormat("book", c =>
            {
                // Each stored setting, tag flag and attribute option gets a value here, so a field
                // lost on save or load shows up in the text comparison below.
                c.AddSampleFile(new[] { sample });
                // This overrides the encoding AddSampleFile recorded, and 1250 has to come back
                // after reading.
                c.SetStoredEncodingForFile(sample, 1250);
                c.SampleDTDPath = "book.dtd";
                c.DtdName = "book";
                c.LogWarnings = true;
                c.ImportComments = true;
                c.DetectEncoding = false;
                c.InputEncodingKey = 28591;
                // 1200 is the UTF-16 code page, which is why OeName reads utf-16.
                c.OutputEncodingKey = 1200;
                c.NormalizeWhiteSpaceByDef = false;
                c.ObserveSpaceAttribute = false;
                c.RestoreCustomEntities = true;
                c.TreatNewLineAsSegmentBreak = true;
                XmlTag_v2 tag = new XmlTag_v2("img");
                tag.Inline = true;
                tag.Placeholder = true;
                tag.NonTranslated = true;
                tag.IsContextID = true;
                tag.IsComment = true;
                tag.WSHandling = WSHandlingType.Preserve;
                tag.TreatAsSegmentPart = true;
                tag.HideTranslatableAttsInDynamicNontransCase = false;
                tag.BreakSegmentAfterTagType = XmlTag_v2.SegmentBreakType.BreakAfterCloseTag;
                XmlAttribute_v2 alt = new XmlAttribute_v2("alt");
                alt.Translatable = AttributeTranslatabilityType.yes;
                alt.Required = true;
                alt.Filtered = true;
                alt.ContextType = AttributeContextCommentType.Content;
                alt.CommentType = AttributeContextCommentType.ContentAndSibling;
                alt.NonTransType = AttributeNontranslatebleTypeForTag.NonTransIfSpecified;
                alt.SetNonTransValues(new[] { "none", "skip" });
                tag.AddAttribute(alt);
                c.AddHandledTag(tag);
                c.AddSupportedEntityGroup(XmlEntityGroupes.MMLEXTRAMathMLAdditions);
                c.AddHandledEntity("logo", EntityRepresentationType.InlineTag, 0);
                c.AddHandledEntity("e", EntityRepresentationType.Character, 233);
                // ImportedEntities maps a character code to a name: 8364 (the euro sign) to euro.
                c.ImportedEntities.Add(8364, "euro");
            });

            XmlFilterConfiguration_v2 read = XmlFilterConfiguration_v2.GetFilterConfigurations().Find(c => c.Name == "book");
            // Both formats are serialized again, so any setting that differs after the round trip
            // changes the text.
            Assert.Equal(Saved(config), Saved(read));
            Assert.Equal(1250, read.GetStoredEncodingForFile(sample));
            Assert.Equal("utf-16", read.OeName);
            // img was stored NonTranslated, so a tag instance with no attributes counts as
            // nontranslatable.
            Assert.True(read.GetTag("img").IsNonTranslatable(new RentaZo.Common.ITag { Attributes = new RentaZo.Common.Attr[0] }));
            Assert.Equal(new[] { "none", "skip" }, read.GetTag("img").GetAttribute("alt").NonTransValues);
            Assert.Equal("euro", read.ImportedEntities.GetNameOfChar(8364));
            Assert.Equal(EntityRepresentationType.InlineTag, read.GetEntity("logo").Type);
            // Entities can be looked up by name or by character, and 233 finds e.
            Assert.Equal("e", ((XmlEntity_v2)read.GetEntity(233)).Name);
        }

        [Fact]
        public void StoredFormatsAreListedExportedImportedAndDeleted()
        {
            StoreFormat("a", c => c.DtdName = "dtd-a");
            StoreFormat("b", c => { });
            // This file has the root element but nothing else, and the listing skips it, so only a
            // and b appear.
            WriteFile(Path.Combine("configs", "broken.xml"), "<RentaZoFilterConfiguration name='broken'/>");

            Assert.Equal(new[] { "a", "b" }, StoredNames());

            string exported = Path.Combine(Folder, "a.xml");
            // Export copies a stored format to a path and returns false for an unknown name.
            // Importing the export fails with UsedName because a is already stored.
            Assert.True(XmlFilterConfiguration_v2.ExportConfiguration("a", exported));
            Assert.False(XmlFilterConfiguration_v2.ExportConfiguration("missing", Path.Combine(Folder, "missing.xml")));
            Assert.Equal(XmlFilterConfiguration_v2.ConfigImportResult.UsedName, XmlFilterConfiguration_v2.ImportConfiguration(exported));

            string copy = Path.Combine(Folder, "c.xml");
            File.Copy(exported, copy);
            // The import takes its name from the file name, so c.xml becomes format c with a's
            // settings.
            Assert.Equal(XmlFilterConfiguration_v2.ConfigImportResult.Success, XmlFilterConfiguration_v2.ImportConfiguration(copy));
            Assert.Equal("dtd-a", XmlFilterConfiguration_v2.GetFilterConfigurations().Find(c => c.Name == "c").DtdName);

            // IncorrectFile covers a .xml without the format's root, an .mxf that is not a legacy
            // format, and a valid export saved under a .txt extension.
            Assert.Equal(XmlFilterConfiguration_v2.ConfigImportResult.IncorrectFile, XmlFilterConfiguration_v2.ImportConfiguration(WriteFile("bad.xml", "<nothing/>")));
            Assert.Equal(XmlFilterConfiguration_v2.ConfigImportResult.IncorrectFile, XmlFilterConfiguration_v2.ImportConfiguration(WriteFile("bad.mxf", "<nothing/>")));
            Assert.Equal(XmlFilterConfiguration_v2.ConfigImportResult.IncorrectFile, XmlFilterConfiguration_v2.ImportConfiguration(WriteFile("a.txt", File.ReadAllText(exported))));

            XmlFilterConfiguration_v2.DeleteConfiguration("b");
            // Deleting an unknown name changes nothing, which leaves a and c.
            XmlFilterConfiguration_v2.DeleteConfiguration("missing");
            Assert.Equal(new[] { "a", "c" }, StoredNames());
        }

        [Fact]
        public void LegacyFormatsAreImportedAndMigrated()
        {
            // GUID suffixes keep these names from clashing with formats already in the shared
            // legacy folder.
            string binary = "bin-" + Guid.NewGuid().ToString("N"), xml = "xml-" + Guid.NewGuid().ToString("N");
            string broken = "broken-" + Guid.NewGuid().ToString("N"), moved = "moved-" + Guid.NewGuid().ToString("N");
            try
            {
                Legacy(binary).writeBinary();
                // a format without a DTD, filed under another name than its own, whose own name holds a corrupt file
                new XMLFilterConfiguration(broken, null).writeBinary();
                File.Move(LegacyFolder + @"\" + broken + ".mxbf", LegacyFolder + @"\" + moved + ".mxbf");
                File.WriteAllText(LegacyFolder + @"\" + broken + ".mxbf", "not a format");
                string mxf = Path.Combine(Folder, "any.mxf");
                // The legacy XML form can be written to any path. Importing it below counts as a
                // migration.
                Legacy(xml).writeXml(mxf);

                Assert.Equal(XmlFilterConfiguration_v2.ConfigImportResult.SuccessMigration, XmlFilterConfiguration_v2.ImportConfiguration(mxf));
                // A second import of the same file finds the name taken.
                Assert.Equal(XmlFilterConfiguration_v2.ConfigImportResult.UsedName, XmlFilterConfiguration_v2.ImportConfiguration(mxf));

                // Migrate() takes every legacy format that has no stored format yet
                XmlFilterConfiguration_v2.Migrate();
                // After Migrate, the binary format is stored under its own name, and importing its
                // .mxbf again reports UsedName.
                XmlFilterConfiguration_v2 migrated = XmlFilterConfiguration_v2.GetFilterConfigurations().Find(c => c.Name == binary);
                Assert.NotNull(migrated);
                Assert.Equal(XmlFilterConfiguration_v2.ConfigImportResult.UsedName,
                    XmlFilterConfiguration_v2.ImportConfiguration(LegacyFolder + @"\" + binary + ".mxbf"));

                XmlTag_v2 b = migrated.GetTag("b");
                // b was never set inline, yet it comes over inline. Its placeholder flag and its
                // href's translatable and filtered flags carry over to the new types.
                Assert.True(b.Inline && b.Placeholder && !b.NonTranslated);
                Assert.True(b.GetAttribute("href").Filtered);
                Assert.Equal(AttributeTranslatabilityType.yes, b.GetAttribute("href").Translatable);
                Assert.True(migrated.GetTag("p").NonTranslated);
                // Whitespace handling is not in the legacy format, so tags get Inherit and both
                // whitespace options come back off.
                Assert.Equal(WSHandlingType.Inherit, b.WSHandling);
                Assert.False(migrated.NormalizeWhiteSpaceByDef || migrated.ObserveSpaceAttribute);
                // eacute comes from the entity groups selected in Legacy, not from a hand-added
                // entity.
                Assert.Equal(233, migrated.GetEntity("eacute").Character);
                Assert.Equal("myamp", ((XmlEntity_v2)migrated.GetEntity(38)).Name);
                // logo had no character (-1) and migrates as a RentaZoTag entity.
                Assert.Equal(EntityRepresentationType.RentaZoTag, migrated.GetEntity("logo").Type);
            }
            finally
            {
                // All three names are deleted even when an assertion failed before the test's own
                // cleanup.
                XMLFilterConfiguration.deleteConfiguration(binary);
                XMLFilterConfiguration.deleteConfiguration(broken);
                XMLFilterConfiguration.deleteConfiguration(moved);
            }
        }

        [Fact]
        public void LegacyConfigurationFilesKeepTheFilterSettings()
        {
            string name = "legacy-" + Guid.NewGuid().ToString("N");
            try
            {
                Legacy(name).writeBinary();
                // getDeserialized takes a bare file name resolved in the legacy folder, and
                // getDeserializedFromPath takes a full path. Both must give the same format.
                XMLFilterConfiguration read = XMLFilterConfiguration.getDeserialized(name + ".mxbf");
                Assert.True(read.SupportsBasicFormating);
                Assert.False(read.SupportsXmlCommands);
                Assert.Equal(name + ".dtd", read.getDtdPath());
                Assert.True(read.getHandledTagList().getTag("b").getPlaceholder());
                Assert.Equal(read.getName(), XMLFilterConfiguration.getDeserializedFromPath(LegacyFolder + @"\" + name + ".mxbf").getName());

                ArrayList rows = XMLFilterConfiguration.getFilterConfigurationsList();
                // Each row of the legacy list is a string array holding the name, then the DTD
                // path.
                Assert.Contains(rows.ToArray(), r => ((string[])r)[0] == name && ((string[])r)[1] == name + ".dtd");
                Assert.Contains(name + ".dtd", XMLFilterConfiguration.getUsedDtds().ToArray());

                // an .mxf whose DTD a stored legacy format already uses comes without it
                string mxf = Path.Combine(Folder, name + ".mxf");
                read.writeXml(mxf);
                XMLFilterConfiguration fromXml = XMLFilterConfiguration.getDeserializedXml(mxf);
                Assert.Equal("", fromXml.getDtdPath());
                Assert.True(fromXml.SupportsBasicFormating);
                // The handled href attribute and the custom entity myamp (38) survive the XML
                // round trip.
                Assert.Equal(1, fromXml.getHandledTagList().getTag("b").getHandledAttributeCount());
                Assert.Equal(38, fromXml.getCustomEntity("myamp"));

                XMLFilterConfiguration.deleteConfiguration(name);
                Assert.False(File.Exists(LegacyFolder + @"\" + name + ".mxbf"));
                // Once the binary file is deleted, no stored format uses the DTD, so the same .mxf
                // now keeps its path.
                Assert.Equal(name + ".dtd", XMLFilterConfiguration.getDeserializedXml(mxf).getDtdPath());
                // A .mxf that is not XML gives null instead of an exception.
                Assert.Null(XMLFilterConfiguration.getDeserializedXml(WriteFile("x.mxf", "not xml")));
            }
            finally
            {
                // Deleting again is harmless and removes the file if an assertion stopped the test
                // before its own delete.
                XMLFilterConfiguration.deleteConfiguration(name);
            }
        }

        [Fact]
        public void LegacyEntityAndTagLookups()
        {
            XMLFilterConfiguration legacy = Legacy("l");
            // Looked up by name, an entity gives its character, or -1 when unknown. Looked up by
            // character, it gives the name, or null. Custom and group entities both answer.
            Assert.Equal(38, legacy.getEntity("myamp"));
            Assert.Equal(233, legacy.getEntity("eacute"));
            Assert.Equal(-1, legacy.getEntity("alpha"));
            Assert.Equal("myamp", legacy.getEntity(38));
            Assert.Equal("eacute", legacy.GetEntity(233));
            Assert.Null(legacy.getEntity(945));
            // Exactly one handled or group entity maps to 233.
            Assert.Equal(1, legacy.getEntityCount(233));

            // Only b is listed, since p was set not inline. Its href comes through translatable.
            Assert.Single(legacy.GetInlineTagsInfo());
            Assert.True(legacy.GetInlineTagsInfo()[0].Attributes[0].Translatable);
            RentaZo.Common.ITag prototype = legacy.GetHandledTagPrototype("b", null);
            Assert.Equal("href", prototype.Attributes[0].Name);
            Assert.True(prototype.Attributes[0].Filtered);
            // i is not a handled tag, so there is no prototype.
            Assert.Null(legacy.GetHandledTagPrototype("i", null));
        }

        [Fact]
        public void ConvertingToTheLegacyFormatKeepsTagsGroupsAndEntities()
        {
            XmlFilterConfiguration_v2 config = new XmlFilterConfiguration_v2("conv");
            config.SupportsBasicFormating = true;
            XmlTag_v2 b = new XmlTag_v2("b");
            b.Inline = true;
            XmlAttribute_v2 href = new XmlAttribute_v2("href");
            href.Translatable = AttributeTranslatabilityType.yes;
            b.AddAttribute(href);
            config.AddHandledTag(b);
            config.AddSupportedEntityGroup(XmlEntityGroupes.ISOPUBPublishing);
            config.AddHandledEntity("myamp", EntityRepresentationType.Character, 38);
            config.AddHandledEntity("logo", EntityRepresentationType.RentaZoTag, 0);
            config.ImportedEntities.Add(8364, "euro");
            config.OutputEncodingKey = 1251;

            XMLFilterConfiguration legacy = XmlFilterConfiguration_v2.ConvertToLegacyFormat(config);
            // The legacy object keeps a reference to the format it was converted from.
            Assert.Same(config, legacy.NewTypeConfig);
            Assert.True(legacy.SupportsBasicFormating);
            Assert.Equal("conv", legacy.getName());
            // Output key 1251 becomes the encoding name windows-1251.
            Assert.Equal("windows-1251", legacy.OeName);
            // Groups are returned as numbers. ISOPUBPublishing appears as 11 next to group 0,
            // which this config never added.
            Assert.Equal(new object[] { 0, 11 }, legacy.getSelectedEntityGroupes().ToArray());
            Assert.True(legacy.getHandledTagList().getTag("b").inline);
            Assert.True(legacy.getHandledTagList().getTag("b").getHandledAttribute("href").translatable);
            // Character entities become legacy custom entities, found by character 38.
            Assert.Equal("myamp", legacy.getEntity(38));
            Assert.Equal("euro", legacy.iecImportedEntities.GetNameOfChar(8364));

            XmlFilterConfiguration_v2 back = XmlFilterConfiguration_v2.Migrate(legacy);
            // Migrating the converted format back restores the output key and logo's RentaZoTag
            // type, so these fields survive conversion in both directions.
            Assert.Equal(1251, back.OutputEncodingKey);
            Assert.Equal(EntityRepresentationType.RentaZoTag, back.GetEntity("logo").Type);

        }
    }
}
