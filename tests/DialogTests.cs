/*
 * Tests that drive the XML format dialogs and the configurator control through their own controls
 * and event handlers, then check what was stored. Formats are written with StoreFormat, and
 * dialogs are opened on them. Each test changes controls or raises handlers by name, and answers
 * the dialogs that open from them with handlers registered before those dialogs are shown. Results
 * are read back in two ways: from the controls, and by reloading the saved format with Stored.
 * Several tests share WithSamples, which stores a format named book with two sample files and a
 * DTD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using RentaZo.Common.Application;
using RentaZo.DocConverterFramework;
using Xunit;

namespace RentaZo.DocConverters.XML.Tests
{
    /// <summary>
    /// The dialogs and the configurator control, driven through their own controls and handlers.
    /// </summary>
    public class DialogTests : TempFolderTest
    {
        /// <summary>
        /// Minimal IDocumentConverter carrying only a Configuration, so a stored format can be
        /// handed to LoadOptionsFromConverter.
        /// </summary>
        class Converter : IDocumentConverter
        {
            public DocumentConverterConfigurationBase Configuration { get; set; }
        }

        /// <summary>
        /// Expected location of a saved format: the file named after the format, with an .xml
        /// extension, inside AppPreferences.Instance.ConfigsPath.
        /// </summary>
        static string StoredPath(string name)
        {
            return Path.Combine(AppPreferences.Instance.ConfigsPath, name + ".xml");
        }

        /// <summary>
        /// Reloads every stored format and returns the one whose Name matches exactly; List.Find
        /// gives null when no format has that name.
        /// </summary>
        static XmlFilterConfiguration_v2 Stored(string name)
        {
            return XmlFilterConfiguration_v2.GetFilterConfigurations().Find(c => c.Name == name);
        }

        static XMLConfiguratorControl_v2 ControlOf(XmlFilterConfiguratForm form)
        {
            return UI.Get<XMLConfiguratorControl_v2>(form, "xmlConfigControl");
        }

        /// <summary>
        /// Returns one column's texts sorted ordinally by List.Sort, so assertions do not depend on
        /// the order of the rows.
        /// </summary>
        static string[] Column(ListView list, int column)
        {
            List<string> texts = new List<string>();
            foreach (ListViewItem item in list.Items)
                texts.Add(item.SubItems[column].Text);
            texts.Sort();
            return texts.ToArray();
        }

        /// <summary>
        /// Selects every row whose first column equals text and deselects all others; passing null
        /// therefore leaves no row selected.
        /// </summary>
        static void Select(ListView list, string text)
        {
            foreach (ListViewItem item in list.Items)
                item.Selected = item.SubItems[0].Text == text;
        }

        /// <summary>
        /// Builds the shared sample set, which is read back through the configurator: a DTD that
        /// declares a role attribute on para, and a.xml, with an attribute on its own line, a
        /// nested em and the entities nbsp, amp and reg. b.xml is written with code page 28591 and
        /// declares iso-8859-1, so é sits in it as one byte. The book format stores both samples
        /// and the DTD, and the configurator form is opened on it.
        /// </summary>
        XmlFilterConfiguratForm WithSamples(out XMLConfiguratorControl_v2 control)
        {
            string dtd = WriteFile("book.dtd", "<!ELEMENT book (para)*>\n<!ATTLIST para role CDATA #IMPLIED>\n");
            string a = WriteFile("a.xml", "<book>\n<para\nid='1'>Text <em>one</em> more &nbsp;</para>\n<para>Two &amp; &reg;</para>\n</book>\n");
            string b = Path.Combine(Folder, "b.xml");
            File.WriteAllText(b, "<?xml version='1.0' encoding='iso-8859-1'?>\n<book>\n<note>caf\u00e9</note>\n</book>\n", Encoding.GetEncoding(28591));
            StoreFormat("book", c =>
            {
                c.AddSampleFile(new[] { a, b });
                c.SampleDTDPath = dtd;
            });
            XmlFilterConfiguratForm form = new XmlFilterConfiguratForm("book");
            control = ControlOf(form);
            return form;
        }

        [Fact]
        public void NewFormatDialogNamesAndCopiesAFormat()
        {
            StoreFormat("docbook", c => c.DtdName = "docbook");
            CreateNewFormatDialod dialog = new CreateNewFormatDialod();
            TextBox name = UI.Get<TextBox>(dialog, "tbFormatName");
            Button ok = UI.Get<Button>(dialog, "btnOk");
            ListView formats = UI.Get<ListView>(dialog, "listFormats");
            // The format list shows the format name in column 0 and its DTD name in column 1; both
            // are docbook here.
            Assert.Equal(new[] { "docbook" }, Column(formats, 0));
            Assert.Equal(new[] { "docbook" }, Column(formats, 1));

            // The configurator that opens for the new format must carry its name in the title;
            // pressing its OK closes it.
            UI.WhenShown<XmlFilterConfiguratForm>(f =>
            {
                Assert.Equal("XML format: manual", f.Text);
                UI.Get<Button>(f, "btnOk").PerformClick();
            });
            UI.Show(dialog, () =>
            {
                // OK stays disabled while the name is empty or names an existing format. In copy
                // mode it also needs a source format selected in the list.
                Assert.False(ok.Enabled);
                name.Text = "docbook";
                Assert.False(ok.Enabled);
                name.Text = "manual";
                Assert.True(ok.Enabled);
                UI.Get<RadioButton>(dialog, "rbCopy").Checked = true;
                Assert.False(ok.Enabled);
                formats.Items[0].Selected = true;
                Assert.True(ok.Enabled);
                UI.Raise(dialog, "btnOk_Click");
            });

            // The copied format keeps the source's DtdName, so the copy carries its settings over.
            Assert.Equal("docbook", Stored("manual").DtdName);
        }

        [Fact]
        public void ConfiguratorDialogSavesOnOkAfterNamingSharedCharacters()
        {
            StoreFormat("book", c => c.DtdName = "book");
            XmlFilterConfiguratForm form = new XmlFilterConfiguratForm("book");
            XMLConfiguratorControl_v2 control = ControlOf(form);
            Assert.Equal("book", UI.Get<TextBox>(control, "txtDtdAssoc").Text);
            // A freshly loaded format is not dirty; the first edit to the DTD box makes it dirty.
            Assert.False(control.Dirty);

            UI.Get<TextBox>(control, "txtDtdAssoc").Text = "book2";
            Assert.True(control.Dirty);
            XmlFilterConfiguration_v2 config = UI.Get<XmlFilterConfiguration_v2>(control, "config");
            // Two custom entities mapped to the same code 8364 make an inconsistency, which
            // pressing OK announces before saving.
            config.AddHandledEntity("one", EntityRepresentationType.Character, 8364);
            config.AddHandledEntity("two", EntityRepresentationType.Character, 8364);

            string[] shown = null;
            UI.WhenShown<InconsistentEntitiesAnounceForm>(a =>
            {
                ListViewItem row = UI.Get<ListView>(a, "lvEntities").Items[0];
                // The row lists the shared character, its code, and each entity name mapped to it
                // in the form &name; followed by a space.
                shown = new[] { row.SubItems[0].Text, row.SubItems[1].Text, row.SubItems[2].Text };
                a.Close();
            });
            // Closing the announcement does not stop the save: the form still returns OK and the
            // new DTD name is stored.
            Assert.Equal(DialogResult.OK, UI.Show(form, () => UI.Get<Button>(form, "btnOk").PerformClick()));

            Assert.Equal(new[] { "\u20ac", "8364", "&one; &two; " }, shown);
            Assert.Equal("book2", Stored("book").DtdName);
        }

        [Fact]
        public void ConfiguratorDialogCancelsUnchangedFormatsWithoutAsking()
        {
            XmlFilterConfiguratForm form = new XmlFilterConfiguratForm("fresh");
            // None of these handlers changes the format, so cancel closes with Cancel and writes
            // no file for it.
            Assert.Equal(DialogResult.Cancel, UI.Show(form, () =>
            {
                UI.Raise(form, "XmlFilterConfiguratForm_KeyDown", new KeyEventArgs(Keys.F1));
                UI.Raise(form, "btnHelp_Click");
                UI.Raise(form, "brnCancel_Click");
            }));
            Assert.False(File.Exists(StoredPath("fresh")));
        }

        [Fact]
        public void ReferenceFilesArePreviewedInTheirEncoding()
        {
            XmlFilterConfiguratForm form = new XmlFilterConfiguratForm("book");
            XMLConfiguratorControl_v2 control = ControlOf(form);
            XmlFilterConfiguration_v2 config = UI.Get<XmlFilterConfiguration_v2>(control, "config");
            string latin = Path.Combine(Folder, "latin.xml");
            File.WriteAllText(latin, "<p>caf\u00e9</p>", Encoding.GetEncoding(28591));
            string other = WriteFile("other.xml", "<q/>");

            // Adding two samples fills the file list, and the preview box shows the last file
            // added.
            config.AddSampleFile(new[] { other, latin });
            ListBox files = UI.Get<ListBox>(control, "listFiles");
            ComboBox previewed = UI.Get<ComboBox>(control, "comboPreviewdFile");
            TextBox preview = UI.Get<TextBox>(control, "textPreview");
            Assert.Equal(2, files.Items.Count);
            Assert.Equal(latin, previewed.Text);
            // Before an encoding is chosen, the Latin-1 byte for é does not decode and shows as
            // U+FFFD. The preview ends with CRLF.
            Assert.Equal("<p>caf\ufffd</p>\r\n", preview.Text);

            ListBox encodings = UI.Get<ListBox>(control, "listEncodings");
            // The position of "28591" in codePageKeys is used as the list index, so this relies on
            // the two lists lining up.
            encodings.SelectedIndex = UI.Get<List<string>>(control, "codePageKeys").IndexOf("28591");
            // Choosing the encoding stores it for that one file and redecodes the preview, so é
            // now shows correctly.
            Assert.Equal(28591, config.GetStoredEncodingForFile(latin));
            Assert.Equal("<p>caf\u00e9</p>\r\n", preview.Text);

            files.SelectedItem = other;
            UI.Raise(control, "btnRemoveFile_Click");
            // Removing the other file leaves only latin.xml in the configuration and in the
            // preview combo, and marks the control dirty.
            Assert.Equal(new[] { latin }, config.SampleFilePaths);
            Assert.Single(previewed.Items);
            Assert.True(control.Dirty);
        }

        [Fact]
        public void GeneralOptionsAndEncodingsAreSaved()
        {
            XmlFilterConfiguratForm form = new XmlFilterConfiguratForm("general");
            XMLConfiguratorControl_v2 control = ControlOf(form);
            ComboBox input = UI.Get<ComboBox>(control, "comboInputEncoding");
            ComboBox output = UI.Get<ComboBox>(control, "comboOutputEncoding");
            // A new format starts with UTF-8 input and the Same as original output entry. No input
            // name starts with "Globalization.".
            Assert.Equal(Encoding.UTF8.EncodingName, input.Text);
            Assert.Equal("Same as original", output.Text);
            Assert.DoesNotContain(input.Items.Cast<string>(), n => n.StartsWith("Globalization."));

            UI.Get<CheckBox>(control, "cbLogWarnings").Checked = true;
            UI.Get<CheckBox>(control, "cbImportComments").Checked = true;
            UI.Get<CheckBox>(control, "cbDetectEncoding").Checked = false;
            UI.Get<CheckBox>(control, "cbDefNormalizeWS").Checked = false;
            UI.Get<CheckBox>(control, "cbObserveXmlSpace").Checked = false;
            UI.Get<CheckBox>(control, "cbRestoreCustomEntities").Checked = true;
            // Encodings are chosen by setting the combo text to an encoding's EncodingName; 1252
            // and Encoding.Unicode (1200) are stored as their code pages.
            input.Text = Encoding.GetEncoding(1252).EncodingName;
            output.Text = Encoding.Unicode.EncodingName;
            UI.Get<TextBox>(control, "txtDtdAssoc").Text = "general.dtd";
            UI.Raise(form, "btnOk_Click");

            XmlFilterConfiguration_v2 saved = Stored("general");
            Assert.True(saved.LogWarnings && saved.ImportComments && saved.RestoreCustomEntities);
            Assert.False(saved.DetectEncoding || saved.NormalizeWhiteSpaceByDef || saved.ObserveSpaceAttribute);
            Assert.Equal(1252, saved.InputEncodingKey);
            Assert.Equal(1200, saved.OutputEncodingKey);
            Assert.Equal("general.dtd", saved.DtdName);

            // Index 0 of the output combo is the Same as original entry, which is saved as
            // SameAsOriginalEncodingKey.
            output.SelectedIndex = 0;
            UI.Raise(form, "btnOk_Click");
            Assert.Equal(XmlFilterConfiguration_v2.SameAsOriginalEncodingKey, Stored("general").OutputEncodingKey);
        }

        [Fact]
        public void TagsTabReadsTheSamplesAndEditsTags()
        {
            XMLConfiguratorControl_v2 control;
            XmlFilterConfiguratForm form = WithSamples(out control);
            UI.Show(form, () =>
            {
                ListView tags = UI.Get<ListView>(control, "lstHandledTags");

                // Tab 2 is the tags tab. Populate reads the tag names from both samples.
                UI.Get<TabControl>(control, "tabControl").SelectedIndex = 2;
                UI.Raise(control, "btnPopulate_Click");
                Assert.Equal(new[] { "book", "em", "note", "para" }, Column(tags, 0));
                // After sorting, the single inline entry belongs to em; the rest are structural,
                // and all inherit whitespace handling.
                Assert.Equal(new[] { "inline;inherit ws", "struct;inherit ws", "struct;inherit ws", "struct;inherit ws" }, Column(tags, 1));
                // Clearing the configuration empties the tag view at once, so the view follows the
                // configuration; populating again refills it.
                UI.Get<XmlFilterConfiguration_v2>(control, "config").Clear();
                Assert.Empty(tags.Items);
                UI.Raise(control, "btnPopulate_Click");

                RichTextBox occurrence = UI.Get<RichTextBox>(control, "rtbOccurrence");
                Select(tags, "book");
                // Selecting book shows its occurrence, which matches b.xml with é decoded
                // correctly.
                Assert.StartsWith("<book>\n<note>caf\u00e9</note>", occurrence.Text);
                // picking another file with no tag selected shows nothing
                ComboBox files = UI.Get<ComboBox>(control, "comboFiles");
                Select(tags, null);
                // With two files, 1 - index switches to the other file.
                files.SelectedIndex = 1 - files.SelectedIndex;
                Assert.Equal("", occurrence.Text);
                Select(tags, "para");
                CheckBox inline = UI.Get<CheckBox>(control, "cbInline");
                Assert.False(inline.Checked);
                ListView attributes = UI.Get<ListView>(control, "lstAttributes");
                // The attributes of para come from both sources: id from a.xml and role from the
                // DTD.
                Assert.Equal(new[] { "id", "role" }, Column(attributes, 0));
                // The occurrence keeps the sample's raw text, including the newline inside the tag
                // and the undecoded &nbsp;.
                Assert.Contains("<para\nid='1'>Text <em>one</em> more &nbsp;</para>", occurrence.Text);
                UI.Get<CheckBox>(control, "cbNonTrans").Checked = true;
                UI.Get<CheckBox>(control, "cbTagContext").Checked = true;
                UI.Get<CheckBox>(control, "cbTagComment").Checked = true;
                UI.Get<ComboBox>(control, "cmbTagWS").SelectedIndex = 1;
                // Flags are listed in a fixed order, and cmbTagWS index 1 reads as preserve ws.
                Assert.Equal("struct;nontrans;preserve ws;context;comment", tags.SelectedItems[0].SubItems[1].Text);

                // An attribute is left selected while switching tags, so the tag switch must not
                // trip over a stale attribute selection.
                attributes.Items[1].Selected = true;
                Select(tags, "em");
                Assert.True(inline.Checked);
                CheckBox placeholder = UI.Get<CheckBox>(control, "cbPlaceholder");
                Assert.Equal("Placeholder", placeholder.Text);
                placeholder.Checked = true;
                inline.Checked = false;
                // Unchecking inline turns em structural but keeps its placeholder flag.
                Assert.Equal("struct;placeholder;inherit ws", tags.SelectedItems[0].SubItems[1].Text);

                UI.Get<TextBox>(control, "txtTag").Text = "extra";
                UI.Raise(control, "btnAddTag_Click");
                // The added tag becomes the selected row.
                Assert.Equal("extra", tags.SelectedItems[0].SubItems[0].Text);
                Select(tags, "note");
                UI.Raise(control, "btnDeleteTag_Click");
                Assert.Equal(new[] { "book", "em", "extra", "para" }, Column(tags, 0));

                UI.Raise(form, "btnOk_Click");
            });
            // After OK, the saved book format holds every edit made on the tab, and the deleted
            // note tag is gone.
            XmlTag_v2 para = Stored("book").GetTag("para");
            Assert.True(para.NonTranslated && para.IsContextID && para.IsComment);
            Assert.Equal(WSHandlingType.Preserve, para.WSHandling);
            Assert.True(Stored("book").GetTag("em").Placeholder);
            Assert.Null(Stored("book").GetTag("note"));
        }

        [Fact]
        public void TagsTabEditsAttributesThroughTheirDialogs()
        {
            XMLConfiguratorControl_v2 control;
            XmlFilterConfiguratForm form = WithSamples(out control);
            UI.Show(form, () =>
            {
                UI.Get<TabControl>(control, "tabControl").SelectedIndex = 2;
                UI.Raise(control, "btnPopulate_Click");
                Select(UI.Get<ListView>(control, "lstHandledTags"), "para");
                ListView attributes = UI.Get<ListView>(control, "lstAttributes");

                UI.Get<TextBox>(control, "txtAttr").Text = "lang";
                UI.Raise(control, "btnAddAttr_Click");
                // An attribute typed by name is added to the selected tag beside those read from
                // the samples.
                Assert.Equal(new[] { "id", "lang", "role" }, Column(attributes, 0));
                Select(attributes, "id");
                UI.Raise(control, "btnDeleteAttr_Click");
                Assert.Equal(new[] { "lang", "role" }, Column(attributes, 0));

                Select(attributes, "role");
                UI.Get<CheckBox>(control, "cbAttrTranslatable").Checked = true;
                // Each attribute dialog is answered from its handler when it opens; its OK hands
                // the choice back to the selected role attribute.
                UI.WhenShown<XmlAttributeContextForm_v2>(f =>
                {
                    UI.Get<RadioButton>(f, "rbContentAndSibling").Checked = true;
                    UI.Get<Button>(f, "btnOk").PerformClick();
                });
                UI.Raise(control, "btnAttrContext_Click");
                UI.WhenShown<XmlAttributeCommentForm_v2>(f =>
                {
                    Assert.True(UI.Get<RadioButton>(f, "rbNone").Checked);
                    UI.Get<RadioButton>(f, "rbContent").Checked = true;
                    UI.Get<Button>(f, "btnOk").PerformClick();
                });
                UI.Raise(control, "btnAtrComment_Click");
                UI.WhenShown<XmlAttributeNonTransForm_v2>(f =>
                {
                    UI.Get<RadioButton>(f, "rbInOnTheList").Checked = true;
                    // Enter in the value box adds the value instead of pressing OK
                    TextBox value = UI.Get<TextBox>(f, "tbValue");
                    value.Text = "internal";
                    // A raw Enter key-down message is sent to the value box. MessageNeeded means
                    // the box takes the key itself, so the dialog's DialogResult stays None
                    // instead of closing.
                    Message enter = Message.Create(value.Handle, 0x100, (IntPtr)Keys.Enter, IntPtr.Zero);
                    Assert.Equal(PreProcessControlState.MessageNeeded, value.PreProcessControlMessage(ref enter));
                    Assert.Equal(DialogResult.None, f.DialogResult);
                    // The Enter keypress handler adds internal to the listed values before OK is
                    // pressed.
                    UI.Raise(f, "tbValue_KeyPress", new KeyPressEventArgs('\r'));
                    UI.Get<Button>(f, "btnOk").PerformClick();
                });
                UI.Raise(control, "btnAttrNonTrans_Click");
                // The attribute summary lists, in order, translatability, the non-translation
                // rule, the context and the comment.
                Assert.Equal("translatable;skip if listed;context+siblings;comment", attributes.SelectedItems[0].SubItems[1].Text);

                UI.Raise(form, "btnOk_Click");
            });
            XmlAttribute_v2 role = Stored("book").GetTag("para").GetAttribute("role");
            Assert.Equal(AttributeContextCommentType.ContentAndSibling, role.ContextType);
            Assert.Equal(AttributeContextCommentType.Content, role.CommentType);
            Assert.Equal(AttributeNontranslatebleTypeForTag.NonTransIfSpecified, role.NonTransType);
            Assert.Equal(new[] { "internal" }, role.NonTransValues);

            // A context dialog opened with the stored type preselects the matching radio button
            // and reports the same ContextType.
            XmlAttributeContextForm_v2 reopened = new XmlAttributeContextForm_v2(role.ContextType);
            Assert.True(UI.Get<RadioButton>(reopened, "rbContentAndSibling").Checked);
            Assert.Equal(AttributeContextCommentType.ContentAndSibling, reopened.ContextType);
        }

        [Fact]
        public void CancelStopsTheSampleScan()
        {
            StringBuilder big = new StringBuilder("<doc>\n");
            // The file holds 200000 paragraphs. The final assertions expect cancellation to stop
            // the scan short of MaxProgress.
            for (int i = 0; i < 200000; i++)
                big.Append("<p n='").Append(i).Append("'>text <b>bold</b></p>\n");
            string path = WriteFile("big.xml", big.Append("</doc>\n").ToString());
            XmlFilterConfiguration_v2 config = new XmlFilterConfiguration_v2("big");
            config.AddSampleFile(new[] { path });

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // ReadTagLists receives the progress form through e.Argument and reports to it while
            // the worker runs.
            worker.DoWork += (s, e) => config.ReadTagLists((TaglistUpdateProcessForm)e.Argument);
            TaglistUpdateProcessForm progress = new TaglistUpdateProcessForm(worker);
            progress.MaxProgress = config.GetTagListUpdateMaxProgress();
            UI.WhenShown<TaglistUpdateProcessForm>(f => UI.Raise(f, "btnCancel_Click"));

            Assert.Equal(DialogResult.Cancel, progress.ShowDialogWithBackGroundProcess());
            Assert.True(progress.CurrentProgress < progress.MaxProgress);
            // A cancelled scan leaves no tag names behind, not even those already read.
            Assert.Empty(config.GetSampleFileTagNames());
        }

        [Fact]
        public void EntitiesTabEditsGroupsAndCustomEntities()
        {
            XMLConfiguratorControl_v2 control;
            XmlFilterConfiguratForm form = WithSamples(out control);
            UI.Show(form, () =>
            {
                ListView groups = UI.Get<ListView>(control, "listEntityGroupes");
                ListView custom = UI.Get<ListView>(control, "listCustomEntities");
                // Tab 3 is the entities tab. The Unicode box accepts hex with an x prefix and
                // fills the character box with the matching character.
                UI.Get<TabControl>(control, "tabControl").SelectedIndex = 3;
                UI.Get<TextBox>(control, "textEntity").Text = "euro";
                UI.Get<TextBox>(control, "textUnicode").Text = "x20ac";
                Assert.Equal("\u20ac", UI.Get<TextBox>(control, "textCharacter").Text);
                UI.Raise(control, "btnAddCustom_Click");
                Assert.True(control.Dirty);
                // Row 3 is the HTMLLatin1 group, as the options-page test confirms. After these
                // checks, the supported groups are XMLPredefined and HTMLLatin1.
                groups.Items[3].Checked = true;
                groups.Items[0].Checked = false;
                XmlFilterConfiguration_v2 config = UI.Get<XmlFilterConfiguration_v2>(control, "config");
                Assert.Equal(new[] { XmlEntityGroupes.XMLPredefined, XmlEntityGroupes.HTMLLatin1 }, config.GetSupportedEntityGroupes().ToArray());

                UI.Raise(control, "btnPopulateCustomEntites_Click");
                // Populating adds the entities used by the samples, nbsp and reg, beside the
                // custom euro entity; the predefined amp is not added.
                Assert.Equal(new[] { "euro", "nbsp", "reg" }, Column(custom, 0));

                UI.Get<TextBox>(control, "textEntity").Text = "nbsp";
                UI.Get<TextBox>(control, "textCharacter").Text = " ";
                // Typing a character fills the Unicode box in hex: a space becomes x20.
                Assert.Equal("x20", UI.Get<TextBox>(control, "textUnicode").Text);
                // Adding a name that already exists updates that entity instead of adding a row.
                // Selecting reg loads it into the edit boxes, so the next add rewrites reg as
                // inline.
                UI.Raise(control, "btnAddCustom_Click");
                Select(custom, "reg");
                UI.Get<RadioButton>(control, "radioEntityInline").Checked = true;
                UI.Raise(control, "btnAddCustom_Click");
                Assert.Equal(new[] { "char", "char", "inline" }, Column(custom, 1));
                // Codes sort as strings: the inline reg holds 0, nbsp 32 and euro 8364.
                Assert.Equal(new[] { "0", "32", "8364" }, Column(custom, 3));

                Select(custom, "euro");
                // A selected entity shows its code in decimal, not the hex it was entered as.
                Assert.Equal("8364", UI.Get<TextBox>(control, "textUnicode").Text);
                UI.Raise(control, "btnRemoveCustom_Click");
                Assert.Equal(new[] { "nbsp", "reg" }, Column(custom, 0));

                UI.Raise(form, "btnOk_Click");
            });
            XmlFilterConfiguration_v2 saved = Stored("book");
            Assert.Equal(new[] { XmlEntityGroupes.XMLPredefined, XmlEntityGroupes.HTMLLatin1 }, saved.GetSupportedEntityGroupes().ToArray());
            Assert.Equal(32, saved.GetEntity("nbsp").Character);
            Assert.Equal(EntityRepresentationType.InlineTag, saved.GetEntity("reg").Type);
        }

        [Fact]
        public void ControlWorksAsTheConvertersOptionsPage()
        {
            XmlFilterConfiguration_v2 stored = StoreFormat("host", c =>
            {
                c.DtdName = "host.dtd";
                c.AddSupportedEntityGroup(XmlEntityGroupes.HTMLLatin1);
            });
            // A control built on a new configuration has no saved path yet.
            XMLConfiguratorControl_v2 page = new XMLConfiguratorControl_v2(new XmlFilterConfiguration_v2());
            Assert.Null(page.AutomaticSelectedPath);

            page.LoadOptionsFromConverter(new Converter { Configuration = stored });
            Assert.Equal("host.dtd", UI.Get<TextBox>(page, "txtDtdAssoc").Text);
            string options = page.SaveOptionsToFile();
            // The saved options are XML text that carries the DTD name as the assocdtd attribute.
            Assert.Contains("assocdtd=\"host.dtd\"", options);

            ListView groups = UI.Get<ListView>(page, "listEntityGroupes");
            Assert.True(groups.Items[3].Checked);

            // Loading edited options XML back updates the page: removing the HTMLLatin1 group
            // element unchecks row 3.
            page.LoadOptionsFromFile(options.Replace("host.dtd", "other.dtd").Replace("<EntityGroupe value=\"HTMLLatin1\" />", ""));
            Assert.Equal("other.dtd", UI.Get<TextBox>(page, "txtDtdAssoc").Text);
            Assert.False(groups.Items[3].Checked);
            // Text that is not a format is ignored and leaves the page as it was.
            page.LoadOptionsFromFile("not a format");
            Assert.Equal("other.dtd", UI.Get<TextBox>(page, "txtDtdAssoc").Text);

            page.SetAutomaticSelecetdPath();
            // The path is compared after turning backslashes into the platform separator.
            Assert.Equal(StoredPath("host"), page.AutomaticSelectedPath.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
