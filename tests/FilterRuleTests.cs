/*
 * Tests for what the filter asks of a format configuration. They cover entity lookup through
 * custom entities and chosen groups, and tag and attribute rules for inline tags, prototypes and
 * non-translation. Segment breaks and attribute translatability conditions are checked too. They
 * also cover the element Stack that resolves inherited whitespace handling, context and comments.
 * Configurations are built in code or loaded from an XML string, and queried with ITag values made
 * by the Tag helper.
 */
using System;
using System.Collections.Generic;
using RentaZo.Common;
using RentaZo.DocConverterFramework;
using Xunit;

namespace RentaZo.DocConverters.XML.Tests
{
    /// <summary>
    /// What the filter asks of a configuration: entities, tag rules and the whitespace stack.
    /// </summary>
    public class FilterRuleTests
    {
        /// <summary>
        /// Builds an ITag from alternating name and value strings. An odd trailing name is dropped,
        /// since the count is Length / 2: ("lang","fr","x") gives one attribute.
        /// </summary>
        static ITag Tag(ITagType type, params string[] nameValues)
        {
            ITag tag = new ITag();
            tag.Type = type;
            tag.Attributes = new Attr[nameValues.Length / 2];
            for (int i = 0; i < tag.Attributes.Length; i++)
            {
                tag.Attributes[i] = new Attr();
                tag.Attributes[i].Name = nameValues[2 * i];
                tag.Attributes[i].Value = nameValues[2 * i + 1];
            }
            return tag;
        }

        /// <summary>
        /// Starts a fresh configuration without XMLPredefined and adds each group given.
        /// </summary>
        static XmlFilterConfiguration_v2 WithGroups(params XmlEntityGroupes[] groups)
        {
            XmlFilterConfiguration_v2 config = new XmlFilterConfiguration_v2("f");
            config.RemoveSupportedEntityGroup(XmlEntityGroupes.XMLPredefined);
            foreach (XmlEntityGroupes g in groups)
                config.AddSupportedEntityGroup(g);
            return config;
        }

        [Fact]
        public void EntitiesResolveThroughCustomEntitiesAndTheChosenGroups()
        {
            XmlFilterConfiguration_v2 config = WithGroups(XmlEntityGroupes.HTMLLatin1);

            // A group entity resolves both ways: the name gives code 233 as a Character entity,
            // and the code gives back the name.
            XmlEntity_v2 eacute = config.GetEntity("eacute");
            Assert.Equal(233, eacute.Character);
            Assert.Equal(EntityRepresentationType.Character, eacute.Type);
            Assert.Equal("eacute", ((XmlEntity_v2)config.GetEntity(233)).Name);

            // alpha is in HTML Symbol, which is not chosen
            XmlEntity_v2 alpha = config.GetEntity("alpha");
            // An unresolved name still yields an entity, with Character -1 and type InlineTag,
            // while an unresolved code yields null.
            Assert.Equal(-1, alpha.Character);
            Assert.Equal(EntityRepresentationType.InlineTag, alpha.Type);
            Assert.Null(config.GetEntity(945));

            // a custom entity comes first and counts beside the group's
            config.AddHandledEntity("e", EntityRepresentationType.Character, 233);
            // The custom entity wins the lookup by code, and GetEntityCount counts it beside the
            // group's entity (2). Adding HTMLSpecial raises the count to 3.
            Assert.Equal("e", ((XmlEntity_v2)config.GetEntity(233)).Name);
            Assert.Equal(2, config.GetEntityCount(233));
            config.AddSupportedEntityGroup(XmlEntityGroupes.HTMLSpecial);
            Assert.Equal(3, config.GetEntityCount(233));
            Assert.Equal(0, config.GetEntityCount(945 + 100000));
        }

        [Theory]
        [InlineData(XmlEntityGroupes.XMLPredefined, "apos", 39)]
        [InlineData(XmlEntityGroupes.HTMLSymbol, "alpha", 945)]
        [InlineData(XmlEntityGroupes.HTMLSpecial, "euro", 8364)]
        [InlineData(XmlEntityGroupes.HTMLLatin1, "yuml", 255)]
        [InlineData(XmlEntityGroupes.ISOAMSAAddedMathSymbols_Arrows, "mumap", 0x22B8)]
        [InlineData(XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators, "divonx", 0x22C7)]
        [InlineData(XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators, "ac", 0xE207)]
        [InlineData(XmlEntityGroupes.ISOAMSCAddedMathSymbols_Delimiters, "dlcorn", 0x231E)]
        [InlineData(XmlEntityGroupes.ISOAMSNAddedMathSymbols_NegatedRelations, "nap", 0x2249)]
        [InlineData(XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary, "inodot", 0x131)]
        [InlineData(XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary, "sbsol", 0xFE68)]
        [InlineData(XmlEntityGroupes.ISOAMSRAddedMathSymbols_Relations, "colone", 0x2254)]
        [InlineData(XmlEntityGroupes.ISOTECHGeneralTechnical, "acd", 0xE3A6)]
        [InlineData(XmlEntityGroupes.ISOPUBPublishing, "filig", 0xFB01)]
        [InlineData(XmlEntityGroupes.ISOPUBPublishing, "fllig", 0xFB02)]
        [InlineData(XmlEntityGroupes.ISODIADiacriticalMarcs, "acute", 0xB4)]
        [InlineData(XmlEntityGroupes.ISONUMNumericAndLineDrawing, "amp", 0x26)]
        [InlineData(XmlEntityGroupes.MMLALIASMathMLAliases, "angle", 0x2220)]
        [InlineData(XmlEntityGroupes.MMLEXTRAMathMLAdditions, "af", 0x2061)]
        public void EachGroupResolvesItsNamesAndCodesAlone(XmlEntityGroupes group, string name, int code)
        {
            // Without any group the name does not resolve. With only its group it resolves to the
            // code, the code resolves back to the name, and exactly one entity holds that code.
            Assert.Equal(-1, WithGroups().GetEntity(name).Character);

            XmlFilterConfiguration_v2 config = WithGroups(group);
            Assert.Equal(code, config.GetEntity(name).Character);
            Assert.Equal(name, ((XmlEntity_v2)config.GetEntity(code)).Name);
            Assert.Equal(1, config.GetEntityCount(code));
        }

        [Fact]
        public void TagRulesForTheFilter()
        {
            XmlFilterConfiguration_v2 config = new XmlFilterConfiguration_v2("f");
            XmlTag_v2 b = new XmlTag_v2("b");
            b.Inline = true;
            b.Placeholder = true;
            XmlAttribute_v2 href = new XmlAttribute_v2("href");
            href.Required = true;
            href.Translatable = AttributeTranslatabilityType.yes;
            href.Filtered = true;
            b.AddAttribute(href);
            b.AddAttributes("id");
            config.AddHandledTag(b);
            config.AddHandledTag(new XmlTag_v2("Para"));

            // Only inline tags appear in the inline info. Each attribute keeps its Required and
            // Translatable flags, so href has both and id, added by name, has neither.
            XmlITag[] inline = config.GetInlineTagsInfo();
            Assert.Single(inline);
            Assert.Equal("b", inline[0].Name);
            Assert.True(inline[0].Placeholder);
            Assert.Equal(2, inline[0].Attributes.Length);
            Assert.True(inline[0].Attributes[0].Required && inline[0].Attributes[0].Translatable);
            Assert.False(inline[0].Attributes[1].Required || inline[0].Attributes[1].Translatable);

            // The prototype lists attributes in the order added and copies Filtered. An unhandled
            // tag in this format has no prototype.
            ITag prototype = config.GetHandledTagPrototype("b", new List<string>());
            Assert.Equal(new[] { "href", "id" }, Array.ConvertAll(prototype.Attributes, a => a.Name));
            Assert.True(prototype.Attributes[0].Filtered);
            Assert.False(prototype.Attributes[1].Filtered);
            Assert.Null(config.GetHandledTagPrototype("i", new List<string>()));

            List<string> names = ((List<XmlTag_v2>)config.TagList).ConvertAll(t => t.Name);
            // TagList holds the handled tags in the order added, then the entity tag and the
            // inline non-translatable tag.
            Assert.Equal(new[] { "b", "Para", XmlFilterConfiguration_v2.EntityTagName, XmlFilterConfiguration_v2.InlineNonTransTagName }, names);

            Assert.True(config.IsInlineTag("b"));
            Assert.False(config.IsInlineTag("Para"));
            // IsInlineTag answers false for null. GetTag matches names by case unless its second
            // argument is true.
            Assert.False(config.IsInlineTag(null));
            Assert.Null(config.GetTag("para"));
            Assert.Same(config.GetTag("Para"), config.GetTag("para", true));
        }

        [Fact]
        public void InxFormatsGetAPrototypeForAnyTag()
        {
            XmlFilterConfiguration_v2 config = new XmlFilterConfiguration_v2("inx");
            // For the format named inx even an unhandled tag gets a prototype. It has one Filtered
            // attribute per name passed, each with TextHolderSegment -1.
            ITag prototype = config.GetHandledTagPrototype("any", new List<string> { "x", "y" });
            Assert.Equal("any", prototype.Name);
            Assert.All(prototype.Attributes, a => Assert.True(a.Filtered && a.TextHolderSegment == -1));
            Assert.Equal(2, prototype.Attributes.Length);
        }

        [Fact]
        public void NonTranslatabilityFollowsTheTagAndItsAttributeValues()
        {
            XmlTag_v2 tag = new XmlTag_v2("p");
            XmlAttribute_v2 lang = new XmlAttribute_v2("lang");
            lang.NonTransType = AttributeNontranslatebleTypeForTag.NonTransIfSpecified;
            lang.SetNonTransValues(new[] { "de", "fr" });
            tag.AddAttribute(lang);
            XmlAttribute_v2 role = new XmlAttribute_v2("role");
            role.NonTransType = AttributeNontranslatebleTypeForTag.NonTransIfNotSpecified;
            role.SetNonTransValues(new[] { "text" });
            tag.AddAttribute(role);

            // lang flags the tag when its value is listed, and role flags it when its value is not
            // listed. Traces: no attributes gives false; lang=fr gives true; lang=en with
            // role=text gives false; role=code gives true.
            Assert.False(tag.IsNonTranslatable(Tag(ITagType.OpenTag)));
            Assert.True(tag.IsNonTranslatable(Tag(ITagType.OpenTag, "lang", "fr")));
            Assert.False(tag.IsNonTranslatable(Tag(ITagType.OpenTag, "lang", "en", "role", "text")));
            Assert.True(tag.IsNonTranslatable(Tag(ITagType.OpenTag, "role", "code")));

            tag.NonTranslated = true;
            // NonTranslated on the tag wins regardless of attributes.
            Assert.True(tag.IsNonTranslatable(Tag(ITagType.OpenTag)));
        }

        [Fact]
        public void SegmentBreaksFollowTheTagKind()
        {
            XmlTag_v2 tag = new XmlTag_v2("br");
            ITag open = Tag(ITagType.OpenTag), close = Tag(ITagType.CloseTag), empty = Tag(ITagType.StandAloneTag);
            // With no break type set, nothing breaks the segment.
            Assert.False(tag.BreakSegmentAfterTag(open));

            tag.BreakSegmentAfterTagType = XmlTag_v2.SegmentBreakType.BreakAfterOpenTag;
            // A stand-alone tag counts as both open and close, so it breaks under either setting.
            Assert.Equal(new[] { true, false, true }, new[] { tag.BreakSegmentAfterTag(open), tag.BreakSegmentAfterTag(close), tag.BreakSegmentAfterTag(empty) });
            tag.BreakSegmentAfterTagType = XmlTag_v2.SegmentBreakType.BreakAfterCloseTag;
            Assert.Equal(new[] { false, true, true }, new[] { tag.BreakSegmentAfterTag(open), tag.BreakSegmentAfterTag(close), tag.BreakSegmentAfterTag(empty) });
            tag.BreakSegmentAfterTagType = XmlTag_v2.SegmentBreakType.BreakAfterAnyTag;
            Assert.True(tag.BreakSegmentAfterTag(close));
        }

        [Fact]
        public void AttributeTranslatabilityConditionsAndContextSettings()
        {
            // conditions are only set by a stored format
            XmlFilterConfiguration_v2 config = XmlFilterConfiguration_v2.LoadFromString(
                "<RentaZoFilterConfiguration name='c' version='V2'><SampleFileList></SampleFileList><SampleDTDPath value=''/>" +
                "<GeneralOptions logwarnings='no' importcomments='no' detectencoding='yes' inputencodingkey='65001' outputencodingkey='-1' " +
                "normalizews='yes' observexmlspace='yes' restoreentities='no' assocdtd=''/><HandledTags>" +
                "<Tag name='img' inline='no' placeholder='no' iscontxt='no' nontranslated='no' wshandling='Inherit'><Attributes>" +
                "<Attribute name='alt' translatable='TranslatableIfAttNameValuePresent' required='no' filtered='no' context='None' nontranstype='None'>" +
                "<NonTransSpecificValues></NonTransSpecificValues><TranslatabilityConditions><TranslatabilityCondition name='role' value='figure'/></TranslatabilityConditions></Attribute>" +
                "<Attribute name='title' translatable='TranslatableIfAttNameValueNotPresent' required='no' filtered='no' context='ContentAndSibling' nontranstype='None'>" +
                "<NonTransSpecificValues></NonTransSpecificValues><TranslatabilityConditions><TranslatabilityCondition name='role' value='figure'/></TranslatabilityConditions></Attribute>" +
                "</Attributes></Tag></HandledTags><EntityGroupes><EntityGroupe value='XMLPredefined'/></EntityGroupes><CustomEntities></CustomEntities>" +
                "<ImportedEntities></ImportedEntities></RentaZoFilterConfiguration>");
            XmlTag_v2 img = config.GetTag("img");
            XmlAttribute_v2 alt = img.GetAttribute("alt"), title = img.GetAttribute("title");

            // alt is translatable only when role=figure is present, and title only when it is
            // absent.
            Assert.True(alt.IsTranslatable(Tag(ITagType.StandAloneTag, "role", "figure")));
            Assert.False(alt.IsTranslatable(Tag(ITagType.StandAloneTag, "role", "icon")));
            Assert.False(title.IsTranslatable(Tag(ITagType.StandAloneTag, "role", "figure")));
            Assert.True(title.IsTranslatable(Tag(ITagType.StandAloneTag)));

            // title's ContentAndSibling context gives the format context settings. Once img is
            // inline, they are no longer counted.
            Assert.True(config.HasContextOrCommentSettings);
            img.Inline = true;
            Assert.False(config.HasContextOrCommentSettings);
        }

        [Fact]
        public void StackInheritsWhitespaceHandling()
        {
            Stack stack = new Stack(WSHandlingType.Normalize, true);
            // Inherit resolves to the nearest pushed element with its own handling, so b under pre
            // yields Preserve.
            Assert.Equal(WSHandlingType.Normalize, stack.WSHandlingType);
            stack.Push("pre", 1, 1, WSHandlingType.Preserve);
            stack.Push("b", 2, 1, WSHandlingType.Inherit);
            Assert.Equal(WSHandlingType.Preserve, stack.WSHandlingType);

            stack.PushInlineWSHandling("i", WSHandlingType.Normalize);
            stack.PushInlineWSHandling("u", WSHandlingType.Inherit);
            Assert.False(stack.IsStructuralContent);
            // While inline entries remain, content is not structural, and the newest handling
            // other than Inherit applies: u inherits Normalize from i.
            Assert.Equal(WSHandlingType.Normalize, stack.WSHandlingType);
            // Popping i also removes u, which was pushed after it, so the stack is back on b with
            // Preserve.
            stack.PopInlineWSHandling("i");
            Assert.True(stack.IsStructuralContent);
            Assert.Equal(WSHandlingType.Preserve, stack.WSHandlingType);

            stack.Pop();
            Assert.Equal("pre", stack.TopTagName);
            Assert.Equal(1, stack.Count);

            // inline handling outside any element goes on a dummy entry that is not counted
            Stack empty = new Stack(WSHandlingType.Preserve, true);
            empty.PushInlineWSHandling("i", WSHandlingType.Normalize);
            Assert.Equal(0, empty.Count);
            Assert.Equal(WSHandlingType.Normalize, empty.WSHandlingType);
            empty.PopInlineWSHandling("i");
            Assert.Null(empty.TopTagName);

            // With false as the second argument, the stack reports Preserve whatever default it
            // was given.
            Assert.Equal(WSHandlingType.Preserve, new Stack(WSHandlingType.Normalize, false).WSHandlingType);
            // A root default of Inherit has nothing to inherit from, so reading the handling
            // throws ProcessingNoncriticalException.
            Assert.Throws<AsyncProcessingBase.ProcessingNoncriticalException>(() => new Stack(WSHandlingType.Inherit, true).WSHandlingType);
        }

        [Fact]
        public void StackContextAndCommentReachTheContentAndSiblings()
        {
            Stack stack = new Stack(WSHandlingType.Normalize, true);
            stack.Push("chapter", 1, 1, WSHandlingType.Inherit);
            stack.Push("section", 2, 1, WSHandlingType.Inherit);
            // A context set for content and siblings on section outlives section's pop: after
            // title and section are popped, chapter still reports sec-1.
            Assert.True(stack.SetContextForContentAndSibling("sec-1"));
            stack.Push("title", 3, 1, WSHandlingType.Inherit);
            // A content-only context applies to title alone, and setting it returns false here.
            Assert.False(stack.SetContextForContent("t-1"));
            Assert.Equal("t-1", stack.Context);
            stack.Pop();
            stack.Pop();
            Assert.Equal("sec-1", stack.Context);

            stack.AddCommentForContentAndSibling("first");
            stack.Push("para", 4, 1, WSHandlingType.Inherit);
            stack.AddCommentForContent("second");
            // Comments gather from the enclosing levels, each followed by a newline: the sibling
            // comment on chapter, then para's own.
            Assert.Equal("first" + Environment.NewLine + "second" + Environment.NewLine, stack.Comment);

            Stack top = new Stack(WSHandlingType.Normalize, true);
            // On an empty stack both setters work on the top level, and the comments join with a
            // newline between them but none after the last.
            Assert.True(top.SetContextForContent("doc"));
            top.AddCommentForContent("a");
            top.AddCommentForContentAndSibling("b");
            Assert.Equal("doc", top.Context);
            Assert.Equal("a" + Environment.NewLine + "b", top.Comment);
        }
    }
}
