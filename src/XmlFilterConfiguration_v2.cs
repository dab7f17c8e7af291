/*
 * Holds one XML filter setup: sample files, an optional DTD, parsing and encoding options, handled
 * tags with their attributes, enabled entity groups, custom entities and imported entities. Most
 * setters and Add/Remove methods set Dirty only when a value really changes, and several of them
 * fire the list-changed events. Save writes everything into one indented XML document in a fixed
 * element order, and LoadFromString reads it back in that same order, returning null as soon as a
 * part is missing or unknown. Static helpers list, delete, export and import the .xml files in the
 * configs folder, migrate XMLFilterConfiguration objects into this type and convert back to it.
 * Entity lookups search the custom entities first and then each enabled entity group.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using System.Windows.Forms;
using System.Collections.Generic;

using RentaZo.DocConverters.XML.EntityGroupes;

using RentaZo.Common;
using RentaZo.DocConverterFramework;
using RentaZo.Common.Application;

namespace RentaZo.DocConverters.XML
{
	/// <summary>
	/// Serializable; the DTD processor field is excluded and is rebuilt lazily by ReadTagLists or
	/// ReadEntityLists.
	/// </summary>
	[Serializable]
	public class XmlFilterConfiguration_v2 : DocumentConverterConfigurationBase
	{
		/// <summary>
		/// Names of the synthetic inline tag and attribute that TagList appends to every tag list
		/// it returns; they are never stored in handledTags, so they are never saved.
		/// </summary>
		public const string EntityTagName = "mq:ch";
		public const string EntityAttributeName = "val";
		/// <summary>
		/// Second synthetic inline tag appended by TagList, built the same way as the one above.
		/// </summary>
		public const string InlineNonTransTagName = "mq:nt";
		public const string InlineNonTransAttributeName = "val";

		/// <summary>
		/// Returned by ImportConfiguration: Success for a loaded .xml file, SuccessMigration when a
		/// .mxbf or .mxf file was converted, UsedName when a stored config already has the same
		/// name, IncorrectFile when nothing could be read.
		/// </summary>
		public enum ConfigImportResult
		{
			Success,
			UsedName,
			IncorrectFile,
			SuccessMigration
		}

		/// <summary>
		/// Saved through ToString, so the version attribute reads "V2"; LoadFromString accepts only
		/// that exact string.
		/// </summary>
		internal enum XmlConfigVersion { 
			V2 = 0
		};

		/// <summary>
		/// Output encoding key meaning "write with the input encoding"; OeName checks for it, and
		/// it is the default of outputEncodingKey.
		/// </summary>
		public const int SameAsOriginalEncodingKey = -1;

		/// <summary>
		/// Boolean options are saved as these strings; on load, any value other than "yes" reads as
		/// false.
		/// </summary>
		private const string Val_Yes = "yes";
		private const string Val_No = "no";

		private const string Tag_SampleFileList = "SampleFileList";

		private const string Att_Name = "name";
		private const string Att_Version = "version";

		private const string Tag_SampleDTDPath = "SampleDTDPath";
		private const string Att_Value = "value";

		private const string Tag_GeneralOptions = "GeneralOptions";

		private const string Att_LogWarnings = "logwarnings";
		private const string Att_ImportComments = "importcomments";
		private const string Att_DetectEncoding = "detectencoding";
		private const string Att_InputEncodingKey = "inputencodingkey";
		private const string Att_OutputEncodingKey = "outputencodingkey";

		private const string Att_NormalizeWS = "normalizews";
		private const string Att_ObserveXmlSpaceAttribute = "observexmlspace";

		private const string Att_RestoreEntities = "restoreentities";

		private const string Att_AssocDTD = "assocdtd";
		private const string Att_TreatNewLinesAsSegmentBreak = "treatnewlinesassegmentbreak";
		private const string Tag_HandledTags = "HandledTags";

		private const string Tag_EntityGroupes = "EntityGroupes";
		private const string Tag_EntityGroupe = "EntityGroupe";

		private const string Tag_CustomEntities = "CustomEntities";

		public const string Val_FilterName = "XML Filter";

		/// <summary>
		/// Written into the version attribute of every saved file.
		/// </summary>
		XmlConfigVersion CurrentVersion { get { return XmlConfigVersion.V2; } }

		/// <summary>
		/// The three events take no arguments and are raised only after a change by the methods
		/// that fire them; AddHandledTag(XmlTag_v2), AddHandledAtt and RemoveAttribute change lists
		/// without firing any.
		/// </summary>
		public event SimpleEventHandler SampleFileListChangedEvent;
		public event SimpleEventHandler TagListChangedEvent;
		public event SimpleEventHandler EntityListChangedEvenet;

		string name;
		string sampleDTDPath;
		/// <summary>
		/// Cached parse of sampleDTDPath, created lazily by ReadTagLists or ReadEntityLists and
		/// reset to null whenever the path changes or data is copied in; while it is null the tag
		/// and attribute lookups simply skip the DTD.
		/// </summary>
		[NonSerialized]
		DtdProcessor dtdproc;
		bool logWarnings;
		bool importComments;
		bool treatNewLineAsSegmentBreak;
		bool restoreCustomEntities;
		string dtdname;
		/// <summary>
		/// Within this class it is only ever set to true; clearing it is left to callers through
		/// the Dirty property.
		/// </summary>
		bool dirty;

		/// <summary>
		/// Returns the live collection held in iec, so changes made through it show up in Save and
		/// in ConvertToLegacyFormat.
		/// </summary>
		public ImportedEntityCollection_v2 ImportedEntities
		{
			get { return iec; }
		}

		/// <summary>
		/// SampleFile objects; AddSampleFile keeps their paths unique by an exact, case-sensitive
		/// comparison.
		/// </summary>
		ArrayList sampleFiles = new ArrayList();
        bool detectEncoding = true;
        /// <summary>
        /// Defaults to the UTF-8 code page; OeName falls back to it while outputEncodingKey is
        /// SameAsOriginalEncodingKey.
        /// </summary>
        int inputEncodingKey = System.Text.Encoding.UTF8.CodePage;
		int outputEncodingKey = XmlFilterConfiguration_v2.SameAsOriginalEncodingKey;

		bool normalizeWhiteSpace =true;
		bool observeSpaceAttribute =true;

		/// <summary>
		/// XmlTag_v2 objects. Both AddHandledTag overloads and PopulateHandledTagsFromSampleFiles
		/// skip names already present, but LoadFromString adds every stored tag as it is.
		/// </summary>
		ArrayList handledTags = new ArrayList();

		/// <summary>
		/// Boxed XmlEntityGroupes values. Their order matters: GetEntity(string) lets the last
		/// group that knows a name win, while GetEntity(int) returns the first group that knows a
		/// code.
		/// </summary>
		ArrayList supportedEntityGroupes = new ArrayList();
		/// <summary>
		/// XmlEntity_v2 objects; AddHandledEntity does not check for repeated names, so duplicates
		/// are possible and the removal methods delete every match.
		/// </summary>
		ArrayList handledEntities = new ArrayList();

		/// <summary>
		/// Replaced wholesale by LoadFromString and CopyData, so outside code should not keep a
		/// reference to an old instance.
		/// </summary>
		ImportedEntityCollection_v2 iec = new ImportedEntityCollection_v2();

		/// <summary>
		/// Passes true and false to the base class and enables the XML predefined entity group;
		/// because AddSupportedEntityGroup sets Dirty, a freshly built configuration already
		/// reports Dirty as true.
		/// </summary>
		public XmlFilterConfiguration_v2()
            : base(true, false)
		{
			AddSupportedEntityGroup(XmlEntityGroupes.XMLPredefined);
		}

		/// <summary>
		/// Same as the default constructor, but the two base-class flags come from the caller.
		/// </summary>
		public XmlFilterConfiguration_v2(bool xmlc, bool basicf)
			: base(xmlc, basicf)
		{
			AddSupportedEntityGroup(XmlEntityGroupes.XMLPredefined);
		}

		/// <summary>
		/// The name given here is later overwritten by Load and by Save(string), both of which take
		/// it from the file name.
		/// </summary>
		public XmlFilterConfiguration_v2( string name ) : this()
		{
			this.name = name;
		}
		/// <summary>
		/// Builds an XmlITag for every inline handled tag in two passes: the first counts them to
		/// size the array, the second fills it, reusing len as the write index. An attribute counts
		/// as translatable only when its setting is exactly yes.
		/// </summary>
		public override XmlITag[] GetInlineTagsInfo()
		{
			int len = 0;
			for (int i = 0; i < handledTags.Count; i++)
			{
				if ((handledTags[i] as XmlTag_v2).Inline)
					++len;
			}

			XmlITag[] ret = new XmlITag[len];

			len = 0;
			for (int i = 0; i < handledTags.Count; i++)
			{
				if ((handledTags[i] as XmlTag_v2).Inline)
				{
					XmlTag_v2 tt = handledTags[i] as XmlTag_v2;
					XmlIAttribute[] xia = new XmlIAttribute[tt.AttributeCount];

					// The array is filled in the order of GetAttributeNames, and each name is
					// looked up again to get its flags.
					List<string> attnames = tt.GetAttributeNames();
					for (int j = 0; j < tt.AttributeCount; j++)
					{
						XmlAttribute_v2 a = tt.GetAttribute(attnames[j]);
						xia[j] = new XmlIAttribute(a.Name, a.Required, a.Translatable == AttributeTranslatabilityType.yes);
					}

					ret[len] = new XmlITag(tt.Name, tt.Placeholder, xia);
					++len;
				}
			}

			return ret;
		}

		/// <summary>
		/// Always false here; it is virtual so derived configurations can answer differently.
		/// </summary>
		public virtual bool TreatOpenTagAsEmpty(string tagname)
		{
			return false;
		}

		/// <summary>
		/// Returns a prototype of a tag for the converter. For a configuration named exactly "inx"
		/// it builds one from the supplied attribute names, each marked filtered; otherwise it uses
		/// the stored tag found by exact name (null when the tag is not handled), ignores attnames
		/// and copies each stored attribute's Filtered flag. TextHolderSegment starts at -1 for
		/// every attribute.
		/// </summary>
		public override ITag GetHandledTagPrototype(string name, List<string> attnames)
		{
			if (this.name == "inx")
			{
				ITag ret = new ITag();
				ret.Name = name;
				ret.Attributes = new Attr[attnames.Count];
				for (int j = 0; j < ret.Attributes.Length; j++)
				{
					ret.Attributes[j] = new Attr();
					ret.Attributes[j].Name = attnames[j];
					ret.Attributes[j].Filtered = true;
					ret.Attributes[j].TextHolderSegment = -1;
				}
                return ret;
			}

			// Exact, case-sensitive lookup; case-insensitive matching is only done by the
			// two-argument GetTag.
			XmlTag_v2 tag = GetTag(name);
			if (tag == null)
				return null;

			ITag r = new ITag();

			r.Name = tag.Name;

			List<string> atts = tag.GetAttributeNames();

			r.Attributes = new Attr[atts.Count];
			for (int j = 0; j < atts.Count; j++)
			{
				XmlAttribute_v2 a = tag.GetAttribute(atts[j]);

				r.Attributes[j] = new Attr();
				Attr at = r.Attributes[j];
				at.Name = a.Name;
				at.Filtered = a.Filtered;
                at.TextHolderSegment = -1;
			}

			return r;
		}

		public override string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Changing the path drops the cached DTD processor, so the next ReadTagLists or
		/// ReadEntityLists parses the new file.
		/// </summary>
		public string SampleDTDPath
		{
			get { return sampleDTDPath; }
			set {
				if (sampleDTDPath == value)
					return;

				dtdproc = null;
				Dirty = true;

				sampleDTDPath = value; 
			}
		}

		/// <summary>
		/// Like most option setters, it returns early when the value is unchanged, so Dirty is
		/// raised only by a real change.
		/// </summary>
		public bool LogWarnings
		{
			get { return logWarnings; }
			set 
			{
				if (logWarnings == value)
					return;

				Dirty = true;
				logWarnings = value; 
			}
		}

		public bool Dirty
		{
			get { return dirty; }
			set { dirty = value; }
		}

		public bool ImportComments
		{
			get { return importComments; }
			set 
			{
				if (importComments == value)
					return;
				Dirty = true;
				importComments = value; 
			}
		}

		public bool DetectEncoding
		{
			get { return detectEncoding; }
			set 
			{
				if (detectEncoding == value)
					return;
				Dirty = true;
				detectEncoding = value; 
			}
		}

		public bool NormalizeWhiteSpaceByDef
		{
			get { return normalizeWhiteSpace; }
			set 
			{
				if (normalizeWhiteSpace == value)
					return;
				Dirty = true;
				normalizeWhiteSpace = value; 
			}
		}

		/// <summary>
		/// Unlike the other option setters, this one stores the value without comparing it and
		/// leaves Dirty untouched.
		/// </summary>
		public bool TreatNewLineAsSegmentBreak
		{
			get { return treatNewLineAsSegmentBreak; }
			set {
				treatNewLineAsSegmentBreak = value;
			}
		}

		public bool ObserveSpaceAttribute
		{
			get { return observeSpaceAttribute; }
			set 
			{
				if (observeSpaceAttribute == value)
					return;
				Dirty = true;
				observeSpaceAttribute = value; 
			}
		}

		public bool RestoreCustomEntities
		{
			get { return restoreCustomEntities; }
			set 
			{
				if (restoreCustomEntities == value)
					return;
				Dirty = true;
				restoreCustomEntities = value; 
			}
		}

		/// <summary>
		/// A code page number handed to Encoding.GetEncoding by OeName.
		/// </summary>
		public int InputEncodingKey
		{
			get { return inputEncodingKey; }
			set 
			{
				if (inputEncodingKey == value)
					return;
				Dirty = true;
				inputEncodingKey = value; 
			}
		}

		/// <summary>
		/// Either a code page number or SameAsOriginalEncodingKey, which makes OeName use the input
		/// encoding.
		/// </summary>
		public int OutputEncodingKey
		{
			get { return outputEncodingKey; }
			set 
			{
				if (outputEncodingKey == value)
					return;
				Dirty = true;
				outputEncodingKey = value; 
			}
		}

		public string DtdName
		{
			get { return dtdname; }
			set 
			{
				if (dtdname == value)
					return;
				Dirty = true;
				dtdname = value; 
			}
		}

		/// <summary>
		/// Adds each path that is not already listed; the change event fires once, and Dirty is set
		/// only if at least one path was new. The event fires before Dirty is set here, so a
		/// handler still sees the old Dirty value.
		/// </summary>
		public void AddSampleFile(string[] files)
		{
			bool changed = false;
			foreach (string f in files)
			{
				bool newc = AddSampleFile(f);
				// Once any add succeeds, changed stays true for the rest of the loop; for example,
				// results false, true, false leave it true.
				changed = (newc) ? true : changed;
			}
			if (changed)
			{
				if (SampleFileListChangedEvent != null)
					SampleFileListChangedEvent();

				Dirty = true;
			}
		}

		/// <summary>
		/// Removes each listed path; Dirty is set before the event here, and both happen only if at
		/// least one path was actually removed.
		/// </summary>
		public void RemoveSampleFile(string[] files)
		{
			bool changed = false;
			foreach (string f in files)
			{
				bool newc = RemoveSampleFile(f);
				changed = (changed) ? true : newc;
			}
			if (changed)
			{
				Dirty = true;
				if (SampleFileListChangedEvent != null)
					SampleFileListChangedEvent();
			}
		}

		/// <summary>
		/// Removes the first entry with an exact path match and returns at once, which also ends
		/// the foreach before it would step over the list it just modified.
		/// </summary>
		bool RemoveSampleFile(string s)
		{
			foreach (SampleFile sf in sampleFiles)
			{
				if (sf.Path == s)
				{
					sampleFiles.Remove(sf);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Duplicate paths are rejected by an exact string comparison, so the same file spelled
		/// with different case is added twice.
		/// </summary>
		bool AddSampleFile(string path)
		{
			foreach (SampleFile sf in sampleFiles)
			{
				if (sf.Path == path)
					return false;
			}

			SampleFile added = new SampleFile(path);
			sampleFiles.Add(added);
			return true;
		}

		/// <summary>
		/// Builds a new array in list order, so changing it does not affect the stored sample
		/// files.
		/// </summary>
		public string[] SampleFilePaths
		{
			get
			{
				string[] ret = new string[sampleFiles.Count];
				for (int i = 0; i < sampleFiles.Count; i++)
				{
					ret[i] = (sampleFiles[i] as SampleFile).Path;
				}
				return ret;
			}
		}

		/// <summary>
		/// Returns the stored encoding key of the matching sample file, or -1 when the path is not
		/// listed.
		/// </summary>
		public int GetStoredEncodingForFile(string path)
		{
			foreach (SampleFile sf in sampleFiles)
			{
				if (sf.Path == path)
					return sf.EncodingKey;
			}
			return -1;
		}

		/// <summary>
		/// A path that is not listed is ignored silently; Dirty is raised only when the stored key
		/// really changes.
		/// </summary>
		public void SetStoredEncodingForFile(string path, int key)
		{
			foreach (SampleFile sf in sampleFiles)
			{
				if (sf.Path == path)
				{
					if (sf.EncodingKey == key)
						return;
					Dirty = true;
					sf.EncodingKey = key;
					return;
				}
			}
		}

		/// <summary>
		/// Each sample file reads its tags, reporting to the progress form, and then the DTD
		/// processor is created if a path is set and none is cached yet. Call this before
		/// GetSampleFileTagNames or PopulateHandledTagsFromSampleFiles, or their results miss tags
		/// from sample files and the DTD.
		/// </summary>
		internal void ReadTagLists(TaglistUpdateProcessForm tupf)
		{
			foreach (SampleFile sf in sampleFiles)
			{
				sf.ReadTagList(tupf);
			}

			if (dtdproc == null && !string.IsNullOrEmpty(sampleDTDPath))
			{
				dtdproc = new DtdProcessor(sampleDTDPath);
			}
		}

		/// <summary>
		/// Adds a new, empty tag by name unless one with that exact name exists; unlike the public
		/// overload that takes a tag object, it also sets Dirty and fires TagListChangedEvent.
		/// </summary>
		internal void AddHandledTag(string name)
		{
			foreach (XmlTag_v2 t in handledTags)
			{
				if (t.Name == name)
					return;
			}
			
			Dirty = true;

			handledTags.Add(new XmlTag_v2(name));

			if (TagListChangedEvent != null)
				TagListChangedEvent();
		}

		/// <summary>
		/// Merges tag names from every sample file and then from the DTD, keeping first-seen order
		/// without repeats. Example: files giving [a, b] and [b, c] and a DTD giving [d, a] yield
		/// [a, b, c, d].
		/// </summary>
		internal List<string> GetSampleFileTagNames()
		{
			List<string> ret = new List<string>();
			foreach (SampleFile sf in sampleFiles)
			{
				List<string> r = sf.GetTagNames();
				foreach (string s in r)
				{
					if (!ret.Contains(s))
						ret.Add(s);
				}
			}

			if (dtdproc != null)
			{
				string[] tags = dtdproc.FoundTagNames;
				foreach (string s in tags)
				{
					if (!ret.Contains(s))
						ret.Add(s);
				}
			}

			return ret;
		}

		/// <summary>
		/// Writes to the configs folder as name plus ".xml", the same path GetConfigurationPath
		/// builds.
		/// </summary>
		public void Save()
		{
			Save(AppPreferences.Instance.ConfigsPath + "\\" + name + ".xml");
		}

		/// <summary>
		/// Serializes the whole configuration into a memory stream as UTF-16 and appends the text
		/// to ret. The stream is read back inside the using block, after the flushes, because
		/// disposing the writer also closes the memory stream.
		/// </summary>
		internal void Save(StringBuilder ret)
		{
			MemoryStream ms = new MemoryStream();
			using (XmlTextWriter w = new XmlTextWriter(ms, Encoding.Unicode))
			{
				w.Formatting = System.Xml.Formatting.Indented;

				// The root carries the filter name, the version and the config name;
				// LoadFromString checks the name and version attributes but never reads
				// filtername.
				w.WriteStartElement("RentaZoFilterConfiguration");
				w.WriteAttributeString("filtername", Val_FilterName);
				w.WriteAttributeString(Att_Version, CurrentVersion.ToString());
				w.WriteAttributeString(Att_Name, name);

				// The sections must stay in this order, because LoadFromString only moves forward
				// through the document and expects exactly this sequence.
				w.WriteStartElement(Tag_SampleFileList);
				foreach (SampleFile sf in sampleFiles)
				{
					sf.Save(w);
				}
				// WriteFullEndElement keeps an explicit end tag even for an empty list; the
				// loader's loop stops only on a node named SampleFileList, and a self-closing
				// element would send it into the next section instead.
				w.WriteFullEndElement();

				w.WriteStartElement(Tag_SampleDTDPath);
				w.WriteAttributeString(Att_Value, sampleDTDPath);
				w.WriteEndElement();

				// All general options go into attributes of one element; LoadFromString requires
				// every one of them except the newline option, which it treats as optional.
				w.WriteStartElement(Tag_GeneralOptions);
				w.WriteAttributeString(Att_LogWarnings, logWarnings ? Val_Yes : Val_No);
				w.WriteAttributeString(Att_ImportComments, importComments ? Val_Yes : Val_No);
				w.WriteAttributeString(Att_DetectEncoding, detectEncoding ? Val_Yes : Val_No);
				w.WriteAttributeString(Att_InputEncodingKey, inputEncodingKey.ToString());
				w.WriteAttributeString(Att_OutputEncodingKey, outputEncodingKey.ToString());
				
				w.WriteAttributeString(Att_NormalizeWS, normalizeWhiteSpace ? Val_Yes : Val_No);
				w.WriteAttributeString(Att_ObserveXmlSpaceAttribute, observeSpaceAttribute ? Val_Yes : Val_No);

				w.WriteAttributeString(Att_RestoreEntities, restoreCustomEntities ? Val_Yes : Val_No);

				w.WriteAttributeString(Att_AssocDTD, dtdname);
				w.WriteAttributeString(Att_TreatNewLinesAsSegmentBreak, treatNewLineAsSegmentBreak ? Val_Yes : Val_No);
				w.WriteEndElement();

				// Each tag writes its own element; XmlTag_v2.Load must read exactly what this
				// produces for the loader's loop to stay in step.
				w.WriteStartElement(Tag_HandledTags);
				foreach (XmlTag_v2 tag in handledTags)
				{
					tag.Save(w);
				}
				w.WriteFullEndElement();

				// Groups are stored by their enum names, which LoadFromString maps back with a
				// string switch; renaming an enum member would make older files fail to load.
				w.WriteStartElement(Tag_EntityGroupes);
				foreach (XmlEntityGroupes egr in supportedEntityGroupes)
				{
					w.WriteStartElement(Tag_EntityGroupe);
					w.WriteAttributeString(Att_Value, egr.ToString());
					w.WriteEndElement();
				}
				w.WriteFullEndElement();

				w.WriteStartElement(Tag_CustomEntities);
				foreach (XmlEntity_v2 ent in handledEntities)
				{
					ent.Save(w);
				}
				w.WriteFullEndElement();

				// The imported entities come last; LoadFromString hands the reader, positioned
				// after the custom entities, to ImportedEntityCollection_v2.Load.
				iec.Save(w);

				w.WriteFullEndElement(); //RentaZoFilterConfiguration

				w.Flush();
				ms.Flush();
				// Rewinds so the StreamReader reads from the start of the document just written.
				ms.Position = 0;
				StreamReader sr = new StreamReader(ms);
				ret.Append(sr.ReadToEnd());
			}
		}

		/// <summary>
		/// Renames the configuration after the target file name, then saves. Only the configs
		/// folder is created, so a path elsewhere needs an existing directory; the file is
		/// overwritten and written as UTF-16.
		/// </summary>
		internal void Save(string path)
		{
			name = Path.GetFileNameWithoutExtension(path);
			Directory.CreateDirectory(AppPreferences.Instance.ConfigsPath);

			StringBuilder sb = new StringBuilder();
			Save(sb);

			using (StreamWriter sw = new StreamWriter(path, false, Encoding.Unicode))
			{
				sw.Write(sb.ToString());

                sw.Flush();
			}
		}

		/// <summary>
		/// Any exception, for example a missing file, yields null. The name stored in the file is
		/// replaced by the file name, so "Foo.xml" always loads as "Foo".
		/// </summary>
		public static XmlFilterConfiguration_v2 Load(string filename)
		{
			try
			{
				using (StreamReader sr = new StreamReader(filename))
				{
					XmlFilterConfiguration_v2 ret = LoadFromString(sr.ReadToEnd());
					if (ret == null)
						return null;
					ret.name = Path.GetFileNameWithoutExtension(filename);
					return ret;
				}
			}
			catch
			{ }
			return null;
		}

		/// <summary>
		/// Parses a saved configuration string and returns null if the root, the name or version
		/// attribute, any required section or attribute is missing, if the version is not "V2", or
		/// if any exception occurs. The string is first re-encoded into a memory stream by a
		/// default StreamWriter so that XmlTextReader can read it.
		/// </summary>
		internal static XmlFilterConfiguration_v2 LoadFromString(string configstring)
		{
			MemoryStream ms = new MemoryStream();
			StreamWriter o = new StreamWriter(ms);
			o.Write(configstring);
			o.Flush();
			ms.Position = 0;

			XmlFilterConfiguration_v2 ret = null;
			try
			{
				using (XmlTextReader sr = new XmlTextReader(ms))
				{
					// Insignificant whitespace such as indentation is not reported, so each Read
					// lands directly on the next element or end tag the loops check.
					sr.WhitespaceHandling = WhitespaceHandling.Significant;
					// With no resolver, external DTDs and entities named in the input are not
					// fetched.
					sr.XmlResolver = null;

					{
						if (!sr.ReadToFollowing("RentaZoFilterConfiguration"))
							return null;

						// The configuration object is created only once the root element and its
						// name attribute are found.
						if (sr.MoveToAttribute(Att_Name))
							ret = new XmlFilterConfiguration_v2(sr.Value);
						else
							return null;

						XmlConfigVersion version;
						if (!sr.MoveToAttribute(Att_Version))
							return null;

						switch (sr.Value)
						{
							case "V2":
								version = XmlConfigVersion.V2;
								break;
							default:
								return null;
						}

						switch (version)
						{
							case XmlConfigVersion.V2:
								{
									// Each section is found with ReadToFollowing in the order Save
									// writes them; swapping sections on either side breaks
									// loading.
									if (!sr.ReadToFollowing(Tag_SampleFileList))
										return null;

									// Moves to the first entry or to the end tag; each
									// SampleFile.Load call must advance the reader, and a single
									// null from it aborts the whole load.
									sr.Read();
                                    SampleFile sf;
									while (sr.Name != Tag_SampleFileList && !sr.EOF)
									{
										sf = SampleFile.Load(sr, version);
										if (sf == null)
											return null;
										ret.sampleFiles.Add(sf);
									}

									// The DTD path is read as stored; no DTD is parsed here, since
									// dtdproc stays null until the lists are read.
									if (!sr.ReadToFollowing(Tag_SampleDTDPath))
										return null;
									if (!sr.MoveToAttribute(Att_Value))
										return null;
									ret.sampleDTDPath = sr.Value;

									if (!sr.ReadToFollowing(Tag_GeneralOptions))
										return null;

									// Every option up to the associated DTD name is required; a
									// missing attribute aborts loading with null.
									if (!sr.MoveToAttribute(Att_LogWarnings))
										return null;
									ret.logWarnings = sr.Value == Val_Yes;
									if (!sr.MoveToAttribute(Att_ImportComments))
										return null;
									ret.importComments = sr.Value == Val_Yes;
									if (!sr.MoveToAttribute(Att_DetectEncoding))
										return null;
									ret.detectEncoding = sr.Value == Val_Yes;
									if (!sr.MoveToAttribute(Att_InputEncodingKey))
										return null;
									// int.Parse throws on a non-numeric value, which the catch
									// below turns into a null result.
									ret.inputEncodingKey = int.Parse(sr.Value);
									if (!sr.MoveToAttribute(Att_OutputEncodingKey))
										return null;
									ret.outputEncodingKey = int.Parse(sr.Value);

									if (!sr.MoveToAttribute(Att_NormalizeWS))
										return null;
									ret.normalizeWhiteSpace = sr.Value == Val_Yes;
									if (!sr.MoveToAttribute(Att_ObserveXmlSpaceAttribute))
										return null;
									ret.observeSpaceAttribute = sr.Value == Val_Yes;

									if (!sr.MoveToAttribute(Att_RestoreEntities))
										return null;
									ret.restoreCustomEntities = sr.Value == Val_Yes;

									if (!sr.MoveToAttribute(Att_AssocDTD))
										return null;
									ret.dtdname = sr.Value;
									
									// Optional attribute: files without it still load and keep the
									// default of false.
									if(sr.MoveToAttribute(Att_TreatNewLinesAsSegmentBreak))
										ret.treatNewLineAsSegmentBreak = sr.Value == Val_Yes;

									if (!sr.ReadToFollowing(Tag_HandledTags))
										return null;

									sr.Read();
                                    XmlTag_v2 t;
									while (sr.Name != Tag_HandledTags && !sr.EOF)
									{
										t = XmlTag_v2.Load(sr, version);
										if (t == null)
											return null;
										ret.handledTags.Add(t);
									}

									// Each child must be an entity group element with a known
									// value; anything else aborts the load. Adding a group that is
									// already present, such as the predefined one enabled by the
									// constructor, does nothing.
									if (!sr.ReadToFollowing(Tag_EntityGroupes))
										return null;
									sr.Read();
									while (sr.Name != Tag_EntityGroupes && !sr.EOF)
									{
										if (sr.Name != Tag_EntityGroupe)
											return null;

										if (!sr.MoveToAttribute(Att_Value))
											return null;

										switch (sr.Value)
										{
											case "XMLPredefined":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.XMLPredefined);
												break;
											case "HTMLSymbol":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.HTMLSymbol);
												break;
											case "HTMLSpecial":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.HTMLSpecial);
												break;
											case "HTMLLatin1":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.HTMLLatin1);
												break;
											case "ISOAMSAAddedMathSymbols_Arrows":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSAAddedMathSymbols_Arrows);
												break;
											case "ISOAMSBAddedMathSymbols_BinaryOperators":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators);
												break;
											case "ISOAMSCAddedMathSymbols_Delimiters":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSCAddedMathSymbols_Delimiters);
												break;
											case "ISOAMSNAddedMathSymbols_NegatedRelations":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSNAddedMathSymbols_NegatedRelations);
												break;
											case "ISOAMSOAddedMathSymbols_Ordinary":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary);
												break;
											case "ISOAMSRAddedMathSymbols_Relations":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSRAddedMathSymbols_Relations);
												break;
											case "ISOTECHGeneralTechnical":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.ISOTECHGeneralTechnical);
												break;
											case "ISOPUBPublishing":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.ISOPUBPublishing);
												break;
											case "ISODIADiacriticalMarcs":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.ISODIADiacriticalMarcs);
												break;
											case "ISONUMNumericAndLineDrawing":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.ISONUMNumericAndLineDrawing);
												break;
											case "MMLALIASMathMLAliases":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.MMLALIASMathMLAliases);
												break;
											case "MMLEXTRAMathMLAdditions":
												ret.AddSupportedEntityGroup(XmlEntityGroupes.MMLEXTRAMathMLAdditions);
												break;
											default:
												return null;
										}

										// Steps past the current group element to the next group
										// or to the closing tag.
										sr.Read();
									}

									// Custom entities are read with the same pattern as sample
									// files and tags.
									if (!sr.ReadToFollowing(Tag_CustomEntities))
										return null;

									sr.Read();
                                    XmlEntity_v2 et;
									while (sr.Name != Tag_CustomEntities && !sr.EOF)
									{
										et = XmlEntity_v2.Load(sr, version);
										if (et == null)
											return null;
										ret.handledEntities.Add(et);
									}

									// Whatever ImportedEntityCollection_v2.Load returns replaces
									// the empty collection created with the object.
									ret.iec = ImportedEntityCollection_v2.Load(sr);
								}
								break;
						}
					}
				}
			}
			catch
			{ ret = null; }

			return ret;
		}

		/// <summary>
		/// Creates the configs folder if needed, loads every .xml file in it and skips those that
		/// fail to load. Only the first configuration for each name, compared case-sensitively, is
		/// kept.
		/// </summary>
		public static List<XmlFilterConfiguration_v2> GetFilterConfigurations()
		{
			DirectoryInfo di = new DirectoryInfo(AppPreferences.Instance.ConfigsPath);
			if (!di.Exists)
				di.Create();

			FileInfo[] fis = di.GetFiles("*.xml");
			List<XmlFilterConfiguration_v2> ret = new List<XmlFilterConfiguration_v2>();
			foreach (FileInfo fi in fis)
			{
				XmlFilterConfiguration_v2 cfg = Load(fi.FullName);
				if (cfg != null)
				{
					bool used = false;
					foreach (XmlFilterConfiguration_v2 r in ret)
					{
						if (r.name == cfg.name )
						{
							used = true;
							break;
						}
					}
					if (!used )
						ret.Add(cfg);
				}
			}

			return ret;
		}

		/// <summary>
		/// Deletes the stored file only when it exists and loads as a configuration; any other file
		/// at that path is left in place silently.
		/// </summary>
		public static void DeleteConfiguration(string name)
		{
			string path = AppPreferences.Instance.ConfigsPath + "\\" + name + ".xml";
			if (!File.Exists(path))
				return;

			XmlFilterConfiguration_v2 cfg = Load(path);
			if (cfg != null)
			{
				File.Delete(path);
			}
		}

		/// <summary>
		/// Copies the stored file to exportpath, deleting any existing file there first, and sets
		/// the copy's creation, write and access times to now. Any failure, including a missing
		/// source, returns false instead of throwing.
		/// </summary>
		public static bool ExportConfiguration(string name, string exportpath)
		{
			try
			{
				string path = AppPreferences.Instance.ConfigsPath + "\\" + name + ".xml";
				if (!File.Exists(path))
					throw new Exception("File can not be found.");

				File.Delete(exportpath );
				File.Copy(path, exportpath, true);
				FileInfo fi = new FileInfo(exportpath);

                fi.CreationTime = DateTime.Now;
                fi.LastWriteTime = DateTime.Now;
                fi.LastAccessTime = DateTime.Now;
				return true;
            }
            catch
            {
                return false;
            }
		}

		/// <summary>
		/// Chooses the reader by extension, ignoring case: .mxbf and .mxf go to the
		/// XMLFilterConfiguration readers and are then migrated, .xml goes to Load, and any other
		/// extension gives IncorrectFile. A name already used in the configs folder returns
		/// UsedName without saving; otherwise the result is saved there.
		/// </summary>
		public static ConfigImportResult ImportConfiguration(string path)
		{
			XmlFilterConfiguration_v2 x = null;
			XMLFilterConfiguration o = null;
			switch (Path.GetExtension(path).ToLower())
			{
				case ".mxbf":
					o = XMLFilterConfiguration.getDeserializedFromPath(path);
					break;
				case ".mxf":
					o = XMLFilterConfiguration.getDeserializedXml(path);
					break;
				case ".xml":
					x = Load(path);
					break;
			}
			if(x == null && o == null )
				return ConfigImportResult.IncorrectFile;

			// Migrate returns non-null for a non-null input, so x is set from here on.
			if (x == null && o != null)
				x = Migrate(o);

			List<XmlFilterConfiguration_v2> configs = GetFilterConfigurations();
			foreach (XmlFilterConfiguration_v2 config in configs)
			{
				if (config.name == x.name)
					return ConfigImportResult.UsedName;
			}

			// Save() writes to the configs folder under the configuration's name, not next to the
			// imported file.
			x.Save();

			if( o != null )
				return ConfigImportResult.SuccessMigration;
			return ConfigImportResult.Success;
		}

		/// <summary>
		/// Builds a new configuration from an XMLFilterConfiguration. Both whitespace options start
		/// switched off, every tag gets inherited whitespace handling, entity groups come from
		/// integer indices, and entities are added as custom entities. A null input returns null.
		/// </summary>
		public static XmlFilterConfiguration_v2 Migrate(XMLFilterConfiguration migrate)
		{
			if (migrate == null)
				return null;

			XmlFilterConfiguration_v2 cfg = new XmlFilterConfiguration_v2(migrate.name);
			cfg.OeName = migrate.OeName;
			cfg.ObserveSpaceAttribute = false;
			cfg.normalizeWhiteSpace = false;

			// Tags are added through the public AddHandledTag overload, which skips repeated names
			// and fires no event.
			XMLTagList handled = migrate.getHandledTagList();
			if (handled != null)
			{
				for (int i = 0; i < handled.getCount(); i++)
				{
					XMLTag t = handled.getTag(i);
					XmlTag_v2 tag = new XmlTag_v2(t.name);
					tag.Inline = t.inline;
					tag.NonTranslated = t.nontrans;
					tag.WSHandling = WSHandlingType.Inherit;
					tag.Placeholder = t.placeholder;

					for (int j = 0; j < t.getHandledAttributeCount(); j++)
					{
						XMLAttribute a = t.getHandledAttribute(j);

						XmlAttribute_v2 atag = new XmlAttribute_v2(a.name);
						atag.Filtered = a.filtered;
						atag.Translatable = (a.translatable ? AttributeTranslatabilityType.yes : AttributeTranslatabilityType.no);
						atag.Required = a.required;

						tag.AddAttribute(atag);
					}

					cfg.AddHandledTag(tag);
				}
			}

			// Index-to-group mapping, the inverse of the one in ConvertToLegacyFormat; for example
			// 3 becomes HTMLLatin1 and is written back as 3. Indices outside 0 to 15 are ignored.
			ArrayList seg = migrate.getSelectedEntityGroupes();
			if (seg != null)
			{
				for (int i = 0; i < seg.Count; i++)
				{
					switch ((int)seg[i])
					{
						case 0:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.XMLPredefined);
							break;
						case 1:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.HTMLSymbol);
							break;
						case 2:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.HTMLSpecial);
							break;
						case 3:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.HTMLLatin1);
							break;
						case 4:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSAAddedMathSymbols_Arrows);
							break;
						case 5:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators);
							break;
						case 6:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSCAddedMathSymbols_Delimiters);
							break;
						case 7:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSNAddedMathSymbols_NegatedRelations);
							break;
						case 8:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary);
							break;
						case 9:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.ISOAMSRAddedMathSymbols_Relations);
							break;
						case 10:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.ISOTECHGeneralTechnical);
							break;
						case 11:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.ISOPUBPublishing);
							break;
						case 12:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.ISODIADiacriticalMarcs);
							break;
						case 13:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.ISONUMNumericAndLineDrawing);
							break;
						case 14:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.MMLALIASMathMLAliases);
							break;
						case 15:
							cfg.AddSupportedEntityGroup(XmlEntityGroupes.MMLEXTRAMathMLAdditions);
							break;
					}
				}
			}

			XMLEntityList handledEntityList = migrate.getHandledEntityList();
			if (handledEntityList != null)
			{
				for (int i = 0; i < handledEntityList.getCount(); i++)
				{
					XMLEntity ent = handledEntityList.getEntity(i);
					XmlEntity_v2 newe = new XmlEntity_v2(ent.name);
					// A negative legacy code becomes a tag-type entity with Character 0; for
					// example, code -2 gives Character 0 and tag type, while code 65 gives
					// Character 65 and character type.
					newe.Character = ent.cod < 0 ? 0 : ent.cod;
					newe.Type = ( ent.cod < 0 ? EntityRepresentationType.RentaZoTag : EntityRepresentationType.Character );
                    // AddHandledEntity sets Dirty and fires the entity event for each added
                    // entity.
                    cfg.AddHandledEntity(newe.Name, newe.Type, newe.Character);
				}
			}

			return cfg;
		}

		/// <summary>
		/// Migrates every configuration listed by XMLFilterConfiguration whose name has no .xml
		/// file in the configs folder yet, then saves each result there. Each list entry is a
		/// string array whose first item is the configuration name.
		/// </summary>
		public static void Migrate()
		{
			ArrayList cfgs = XMLFilterConfiguration.getFilterConfigurationsList();

			DirectoryInfo di = new DirectoryInfo(AppPreferences.Instance.ConfigsPath);
			if( !di.Exists )
				di.Create();
			FileInfo[] newfs = di.GetFiles("*.xml");

			// Walks backwards so RemoveAt(i) only shifts entries that were already checked.
			for (int i = cfgs.Count - 1 ; i >= 0; i--)
			{
				for (int j = 0; j < newfs.Length; j++)
				{
					if (Path.GetFileNameWithoutExtension(newfs[j].Name) == (cfgs[i] as string[])[0])
					{
						cfgs.RemoveAt(i);
						break;
					}
				}
			}

            for (int i = 0; i < cfgs.Count; i++)
            {
                XMLFilterConfiguration migrate = XMLFilterConfiguration.getDeserialized((cfgs[i] as string[])[0]);
                XmlFilterConfiguration_v2 cfg = Migrate(migrate);
                if (cfg != null)
                    cfg.Save();
            }
		}

		/// <summary>
		/// Builds an XMLFilterConfiguration from this format and keeps a reference back to the
		/// source in NewTypeConfig. Tags are copied with structural set to the opposite of inline,
		/// groups become integer indices, and custom and imported entities are copied field by
		/// field.
		/// </summary>
		public static XMLFilterConfiguration ConvertToLegacyFormat(XmlFilterConfiguration_v2 config)
		{
			XMLFilterConfiguration ret = new XMLFilterConfiguration();
			ret.NewTypeConfig = config;

			ret.OeName = config.OeName;
			ret.RestoreCustomEntities = config.restoreCustomEntities;
			ret.SupportsBasicFormating = config.SupportsBasicFormating;
			ret.SupportsXmlCommands = config.SupportsXmlCommands;
			ret.name = config.name;

			XMLTagList xtl = new XMLTagList();
			foreach (XmlTag_v2 t in config.handledTags)
			{
				XMLTag xt = new XMLTag();
				xt.inline = t.Inline;
				xt.name = t.Name;
				xt.nontrans = t.NonTranslated;
				xt.placeholder = t.Placeholder;
				xt.structural = !t.Inline;

				ArrayList attlist = new ArrayList();
				List<string> ans = t.GetAttributeNames();
				foreach (string s in ans)
				{
					XmlAttribute_v2 at = t.GetAttribute(s);
					XMLAttribute xa = new XMLAttribute(at.Name);
					xa.filtered = at.Filtered;
					xa.required = at.Required;
					xa.translatable = (at.Translatable == AttributeTranslatabilityType.yes);

					attlist.Add(xa);
				}
				xt.handledatts = attlist;

				xtl.tags.Add(xt);
			}
			ret.tlHandled = xtl;

			ArrayList el = new ArrayList();
			// Group-to-index mapping, the inverse of the switch in Migrate.
			foreach (XmlEntityGroupes egr in config.supportedEntityGroupes)
			{
				switch (egr)
				{
					case XmlEntityGroupes.XMLPredefined:
						el.Add(0);
						break;
					case XmlEntityGroupes.HTMLSymbol:
						el.Add(1);
						break;
					case XmlEntityGroupes.HTMLSpecial:
						el.Add(2);
						break;
					case XmlEntityGroupes.HTMLLatin1:
						el.Add(3);
						break;
					case XmlEntityGroupes.ISOAMSAAddedMathSymbols_Arrows:
						el.Add(4);
						break;
					case XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators:
						el.Add(5);
						break;
					case XmlEntityGroupes.ISOAMSCAddedMathSymbols_Delimiters:
						el.Add(6);
						break;
					case XmlEntityGroupes.ISOAMSNAddedMathSymbols_NegatedRelations:
						el.Add(7);
						break;
					case XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary:
						el.Add(8);
						break;
					case XmlEntityGroupes.ISOAMSRAddedMathSymbols_Relations:
						el.Add(9);
						break;
					case XmlEntityGroupes.ISOTECHGeneralTechnical:
						el.Add(10);
						break;
					case XmlEntityGroupes.ISOPUBPublishing:
						el.Add(11);
						break;
					case XmlEntityGroupes.ISODIADiacriticalMarcs:
						el.Add(12);
						break;
					case XmlEntityGroupes.ISONUMNumericAndLineDrawing:
						el.Add(13);
						break;
					case XmlEntityGroupes.MMLALIASMathMLAliases:
						el.Add(14);
						break;
					case XmlEntityGroupes.MMLEXTRAMathMLAdditions:
						el.Add(15);
						break;
				}
			}
			ret.entitygroupes = el;

			ArrayList ell = new ArrayList();
			foreach (XmlEntity_v2 ent in config.handledEntities)
			{
				XMLEntity xe = new XMLEntity();
				xe.charvalue = ((char)ent.Character).ToString();
				// Character-type entities keep their code and get tag false; any other type gets
				// code -2 and tag true. For example, character type 65 gives cod 65, while the tag
				// type gives cod -2.
				xe.cod = (ent.Type == EntityRepresentationType.Character) ? ent.Character : -2;
				xe.name = ent.Name;
				xe.tag = (ent.Type == EntityRepresentationType.Character ) ? false : true;
				ell.Add(xe);
			}
			ret.elHandled = new XMLEntityList();
			ret.elHandled.entities = ell;

			ret.iecImportedEntities = new ImportedEntityCollection();
			foreach (ImportedEntityCollection_v2.Entity_v2 ent in config.iec.chars)
			{
				ImportedEntityCollection.Entity e = new ImportedEntityCollection.Entity();
				e.name = ent.name;
				e.val = ent.val;
				ret.iecImportedEntities.chars.Add(e);
			}

			return ret;
		}

        /// <summary>
        /// Adds the given tag object itself, not a copy, unless a tag with the same exact name
        /// exists; it sets no Dirty and fires no event.
        /// </summary>
        public void AddHandledTag(XmlTag_v2 tt)
        {
            foreach (XmlTag_v2 t in handledTags)
            {
                if (t.Name == tt.Name)
                    return;
            }

            handledTags.Add(tt);
        }

		/// <summary>
		/// Adds a tag for every name from the sample files and the DTD that is not yet handled,
		/// guessing its inline flag from the samples, and then merges the found attributes into
		/// every such tag, new or old. Dirty and the event follow only from added tags, not from
		/// attribute merges. ReadTagLists must have run first.
		/// </summary>
		internal void PopulateHandledTagsFromSampleFiles()
		{
			List<string> stagnames = GetSampleFileTagNames();
			List<string> htagnames = GetTagNames();

			bool changed = false;
			foreach (string s in stagnames)
			{
				XmlTag_v2 acttag = null;
				if (!htagnames.Contains(s))
				{
					changed = true;

					acttag = new XmlTag_v2(s);
					acttag.Inline = GetInlineHeuristicForTag(acttag.Name);

					handledTags.Add(acttag);
				}else
					acttag = GetTag(s);
				 
				PopulateAttributesFromSampleFiles(acttag);
			}

			if (changed)
			{
				Dirty = true;
				if (TagListChangedEvent != null)
					TagListChangedEvent();
			}
		}

		/// <summary>
		/// True as soon as any sample file reports the tag as inline; with no sample files the tag
		/// is not inline.
		/// </summary>
		bool GetInlineHeuristicForTag(string tagname)
		{
			foreach (SampleFile sf in sampleFiles)
			{
				if (sf.GetInlineHeuristiForTag(tagname))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Passes the attribute names found for this tag in each sample file, and in the DTD if it
		/// is loaded, to the tag's AddAttributes.
		/// </summary>
		void PopulateAttributesFromSampleFiles(XmlTag_v2 acttag)
		{
			foreach  (SampleFile sf in sampleFiles)
			{
				List<string> atts = sf.GetTagAttributes(acttag.Name);
				acttag.AddAttributes(atts.ToArray());
			}

			if (dtdproc != null)
			{
				List<string> tatts = dtdproc.GetTagAttributes(acttag.Name);
				acttag.AddAttributes(tatts.ToArray());
			}
		}

		/// <summary>
		/// Distinct handled tag names in list order.
		/// </summary>
		public List<string> GetTagNames()
		{
			List<string> ret = new List<string>();

			foreach (XmlTag_v2 t in handledTags )
			{
				if (!ret.Contains(t.Name))
					ret.Add(t.Name);
			}

			return ret;
		}

		/// <summary>
		/// Returns the first tag in list order whose name matches exactly, or also ignoring case
		/// when asked; for example, stored "para" is found for "Para" only with
		/// handleTagNamesCaseInsensitive set. Null when nothing matches.
		/// </summary>
		public XmlTag_v2 GetTag(string name, bool handleTagNamesCaseInsensitive)
		{
			foreach (XmlTag_v2 t in handledTags)
			{
				if (t.Name == name || (handleTagNamesCaseInsensitive && t.Name.ToLower() == name.ToLower()))
					return t;
			}

			return null;
		}

        public XmlTag_v2 GetTag(string name)
        {
            return GetTag(name, false);
        }

		/// <summary>
		/// Removes every tag with this exact name, walking backwards so RemoveAt does not skip
		/// entries; Dirty and the event follow only if something was removed.
		/// </summary>
		internal void RemoveTag(string name)
		{
			bool changed = false;
			for (int i = handledTags.Count - 1; i >= 0; i--)
			{
				if ((handledTags[i] as XmlTag_v2).Name == name)
				{
					handledTags.RemoveAt(i);
					changed = true;
				}
			}
			if (changed)
			{
				Dirty = true;
				if( TagListChangedEvent != null )
					TagListChangedEvent();
			}
		}

		/// <summary>
		/// Adds the attribute to every tag with this exact name and sets Dirty for each one, even
		/// if the attribute was already there; an unknown tag name does nothing and no event fires.
		/// </summary>
		internal void AddHandledAtt(string tagname, string attname)
		{
			foreach (XmlTag_v2 t in handledTags)
			{
				if (t.Name == tagname)
				{
					t.AddAttributes(attname);
					Dirty = true;
				}
			}
		}

		/// <summary>
		/// Does nothing on an empty list, so Dirty and the event stay untouched in that case.
		/// </summary>
		internal void Clear()
		{
			if (handledTags.Count == 0)
				return;

			Dirty = true;
			handledTags.Clear();
			if( TagListChangedEvent!= null )
				TagListChangedEvent();
		}

		/// <summary>
		/// Sets Dirty for every tag with this name before asking it to remove the attribute,
		/// whether or not the tag had it.
		/// </summary>
		internal void RemoveAttribute(string tagname, string attname)
		{
			foreach (XmlTag_v2 t in handledTags)
			{
				if (t.Name == tagname)
				{
					Dirty = true;
					t.RemoveAttribute(attname);
				}
			}
		}

		/// <summary>
		/// Paths of the sample files whose tag names include this tag, without repeats.
		/// </summary>
		internal string[] GetSampleFilePaths(string name)
		{
			List<string> ret = new List<string>();
			foreach (SampleFile sf in sampleFiles)
			{
				if( sf.GetTagNames().Contains(name ) && !ret.Contains(sf.Path) )
					ret.Add(sf.Path);
			}
			return ret.ToArray();
		}

		/// <summary>
		/// This and the next two methods forward to the first sample file with this exact path and
		/// return 0 or an empty string when the path is not listed.
		/// </summary>
		internal int GetTagOccurenceCount(string tagname, string filepath)
		{
			foreach (SampleFile sf in sampleFiles)
			{
				if (sf.Path == filepath)
					return sf.GetTagOccurenceCount(tagname);
			}
			return 0;
		}

		internal string GetTagOccurence(string tagname, string filepath, int idx)
		{
			foreach (SampleFile sf in sampleFiles)
			{
				if (sf.Path == filepath)
					return sf.GetTagOccurence(tagname, idx);
			}
			return "";
		}

		internal int GetSameOccurenceCount(string tagname, string filepath, int idx)
		{
			foreach (SampleFile sf in sampleFiles)
			{
				if (sf.Path == filepath)
					return sf.GetSameOccurenceCount(tagname, idx);
			}
			return 0;
		}

		/// <summary>
		/// Info of the first handled tag with this exact name, or an empty string when there is
		/// none.
		/// </summary>
		internal string GetTagInfo(string tagname)
		{
			foreach (XmlTag_v2 t in handledTags)
			{
				if (t.Name == tagname)
					return t.GetInfo();
			}
			return "";
		}

		/// <summary>
		/// Asks the first tag with this exact name for the attribute's info; an unknown tag gives
		/// an empty string.
		/// </summary>
		internal string GetAttributeInfo(string tagname, string attname)
		{
			foreach (XmlTag_v2 t in handledTags)
			{
				if (t.Name == tagname)
					return t.GetInfo(attname);
			}
			return "";
		}

        /// <summary>
        /// Appends the group only if it is not yet enabled and then sets Dirty; appending at the
        /// end makes it win ties in GetEntity(string) but lose them in GetEntity(int).
        /// </summary>
        public void AddSupportedEntityGroup(XmlEntityGroupes e)
		{
			if (!supportedEntityGroupes.Contains(e))
			{
				Dirty = true;
				supportedEntityGroupes.Add(e);
			}
		}

        /// <summary>
        /// Keeps removing until the count stops shrinking, so every copy of the group goes.
        /// Example: with 3 entries and one match, the first Remove leaves 2, the loop runs once,
        /// sets Dirty and stops; with no match the loop never runs and Dirty stays unchanged.
        /// </summary>
        public void RemoveSupportedEntityGroup(XmlEntityGroupes e)
		{
			int idx = supportedEntityGroupes.Count;
            supportedEntityGroupes.Remove(e);
			while (idx > supportedEntityGroupes.Count)
			{
				idx = supportedEntityGroupes.Count;
                supportedEntityGroupes.Remove(e);
				Dirty = true;
			}
		}

		/// <summary>
		/// For each sample file, takes its entity names, drops those already handled and adds the
		/// rest as new custom entities. Since the handled list grows as files are processed, a name
		/// found in two files is added only once. ReadEntityLists must have run first.
		/// </summary>
		internal void PopulateEntityListFromSampleFiles()
		{
			bool changed = false;

			foreach (SampleFile sf in sampleFiles)
			{
				List<string> eel = sf.GetEntities();
				foreach (XmlEntity_v2 he in handledEntities)
				{
					if (eel.Contains(he.Name))
						eel.Remove(he.Name);
				}

				foreach (string s in eel)
				{
					handledEntities.Add(new XmlEntity_v2(s));
					changed = true;
				}
			}

			if (changed)
			{
				Dirty = true;
				if (EntityListChangedEvenet != null)
					EntityListChangedEvenet();
			}
		}

		/// <summary>
		/// Distinct custom entity names in list order.
		/// </summary>
		internal List<string> GetCustomEntityNames()
		{
			List<string> ret = new List<string>();
			foreach (XmlEntity_v2 ent in handledEntities)
			{
				if (!ret.Contains(ent.Name))
					ret.Add(ent.Name);
			}

			return ret;
		}

		/// <summary>
		/// Info of the first custom entity with this name, or an empty string.
		/// </summary>
		internal string GetCustomEntityInformation(string name)
		{
			foreach (XmlEntity_v2 ent in handledEntities)
			{
				if (ent.Name == name)
					return ent.GetInfo();
			}

			return "";
		}

		/// <summary>
		/// The entity's code as a one-character string, for example 65 gives "A"; codes of 0 or
		/// less, and unknown names, give an empty string.
		/// </summary>
		internal string GetCustomEntityCharacter(string name)
		{
			foreach (XmlEntity_v2 ent in handledEntities)
			{
				if (ent.Name == name)
					return (ent.Character > 0) ? ((char)ent.Character).ToString() : "";
			}
			return "";
		}

		/// <summary>
		/// The entity's code as decimal text, for example "65"; codes of 0 or less, and unknown
		/// names, give an empty string.
		/// </summary>
		internal string GetCustomEntityCode(string name)
		{
			foreach (XmlEntity_v2 ent in handledEntities)
			{
				if (ent.Name == name)
					return (ent.Character > 0) ? ent.Character.ToString() : "";
			}
			return "";

		}

		/// <summary>
		/// Returns the stored object itself, so changes to it alter the configuration; GetEntity
		/// returns copies instead.
		/// </summary>
		internal XmlEntity_v2 GetCustomEntity(string name )
		{
			foreach (XmlEntity_v2 ent in handledEntities)
			{
				if (ent.Name == name)
					return ent;
			}

			return null;
		}


		/// <summary>
		/// Removes every custom entity with this name, walking backwards; Dirty and the event
		/// follow only if something was removed.
		/// </summary>
		internal void RemoveEntity(string name)
		{
			bool changed = false;
			for (int i = handledEntities.Count - 1; i >= 0; i--)
			{
				if ((handledEntities[i] as XmlEntity_v2).Name == name)
				{
					handledEntities.RemoveAt(i);
					changed = true;
				}
			}
			if (changed)
			{
				Dirty = true;
				if( EntityListChangedEvenet != null )
					EntityListChangedEvenet();
			}
		}

		/// <summary>
		/// Always appends, even when the name already exists, and always sets Dirty and fires the
		/// entity event.
		/// </summary>
		public void AddHandledEntity( string name, EntityRepresentationType ert, int code )
		{
			XmlEntity_v2 ent = new XmlEntity_v2(name);
			ent.Type = ert;
			ent.Character = code;
			handledEntities.Add(ent);
			Dirty = true;
			if (EntityListChangedEvenet != null)
				EntityListChangedEvenet();
		}

		/// <summary>
		/// Distinct enabled groups in list order, as a new list.
		/// </summary>
		internal List<XmlEntityGroupes> GetSupportedEntityGroupes()
		{
			List<XmlEntityGroupes> ret = new List<XmlEntityGroupes>();

            foreach (XmlEntityGroupes s in supportedEntityGroupes)
            {
                if (!ret.Contains(s))
                    ret.Add(s);
            }

			return ret;
		}

		/// <summary>
		/// Returns false when a character-type entity reuses a code already seen on any earlier
		/// entity, whatever that one's type. The result depends on order: a character entity with
		/// code 65 followed by a tag-type one with 65 passes, while the reverse order fails.
		/// </summary>
		internal bool CheckEntityConsistency()
		{
			List<int> entcods = new List<int>();
			foreach (XmlEntity_v2 ent in handledEntities)
			{
				if (entcods.Contains(ent.Character) && ent.Type == EntityRepresentationType.Character )
					return false;
				else
					entcods.Add(ent.Character);
			}

            return true;
		}

		/// <summary>
		/// Only character-type entities count here; every code seen more than once among them is
		/// bad, and a copy of each such entity, including the first holder, is returned. Example: A
		/// 65, B 65, C 66 returns copies of A and B.
		/// </summary>
		internal List<XmlEntity_v2> GetInconsistentEntities()
		{
			List<XmlEntity_v2> inconsistent = new List<XmlEntity_v2>();
			List<int> treatedcods = new List<int>();
			List<int> badcods = new List<int>();

			foreach (XmlEntity_v2 ent in handledEntities)
			{
				if (!treatedcods.Contains(ent.Character) && ent.Type == EntityRepresentationType.Character )
					treatedcods.Add(ent.Character);
				else if(ent.Type == EntityRepresentationType.Character )
					badcods.Add(ent.Character);
			}

			foreach (XmlEntity_v2 ent in handledEntities)
			{
				if (badcods.Contains(ent.Character) && ent.Type == EntityRepresentationType.Character )
				{
                    XmlEntity_v2 tmp = new XmlEntity_v2(ent.Name);
                    tmp.Type = ent.Type;
                    tmp.Character = ent.Character;
					inconsistent.Add(tmp);
				}
			}

			return inconsistent;
		}

		/// <summary>
		/// Replaces this configuration's data with orig's, rebuilding entities, tags and sample
		/// files as new objects; imported entity entries are added as they are. The DTD processor
		/// is reset, so it is parsed again on the next list read. Re-adding the groups sets Dirty
		/// whenever orig has any group, and no events fire.
		/// </summary>
		internal void CopyData(XmlFilterConfiguration_v2 orig, bool copyname)
		{
			detectEncoding = orig.detectEncoding;

			dtdname = orig.dtdname;
			dtdproc = null;

			handledEntities.Clear();
			foreach (XmlEntity_v2 ent in orig.handledEntities)
			{
                handledEntities.Add(new XmlEntity_v2(ent.Name, ent.Type, ent.Character));
			}

			handledTags.Clear();
			foreach (XmlTag_v2 tag in orig.handledTags )
			{
                handledTags.Add(new XmlTag_v2(tag));
			}

			importComments =  orig.importComments;
			inputEncodingKey = orig.inputEncodingKey;

			logWarnings = orig.logWarnings;
			if (copyname)
				name = orig.name;
			normalizeWhiteSpace = orig.normalizeWhiteSpace;
			treatNewLineAsSegmentBreak = orig.treatNewLineAsSegmentBreak;
			observeSpaceAttribute = orig.observeSpaceAttribute;
			outputEncodingKey =  orig.outputEncodingKey;
			restoreCustomEntities = orig.restoreCustomEntities;
			sampleDTDPath = orig.sampleDTDPath;

			sampleFiles.Clear();
			foreach (SampleFile sf in orig.sampleFiles)
			{
				sampleFiles.Add(new SampleFile(sf.Path, sf.EncodingKey));
			}

			supportedEntityGroupes.Clear();
			foreach (XmlEntityGroupes seg in orig.supportedEntityGroupes)
			{
				AddSupportedEntityGroup(seg);
			}

			iec = new ImportedEntityCollection_v2();
			foreach (ImportedEntityCollection_v2.Entity_v2 en in orig.iec.chars)
			{
				iec.chars.Add(en);
			}
		}

		/// <summary>
		/// Base-class data is copied first; the class-specific data, including the name, is copied
		/// only when the source is of this type.
		/// </summary>
		public override void CopyData(DocumentConverterConfigurationBase config)
		{
			base.CopyData(config);

			if (!(config is XmlFilterConfiguration_v2))
				return;

			CopyData(config as XmlFilterConfiguration_v2, true);
    	}

		/// <summary>
		/// Empties the imported entities, creating the collection first if it is missing; Dirty is
		/// not changed.
		/// </summary>
		public void ClearImportedEntities()
		{
			if (iec == null)
				iec = new ImportedEntityCollection_v2();
			iec.chars.Clear();
		}

		/// <summary>
		/// True when any handled tag reports context or comment settings.
		/// </summary>
		public bool HasContextOrCommentSettings
		{
			get
			{
				foreach (XmlTag_v2 tag in handledTags)
				{
					if (tag.HasContextOrCommentSettings)
						return true;
				}
				return false;
			}
		}

            /// <summary>
            /// Looks a name up: a custom entity with that name is returned as a copy; otherwise
            /// every enabled group is checked in order and each hit overwrites the code, so the
            /// last group that knows the name decides. A name no group knows comes back as an
            /// inline tag with Character -1.
            /// </summary>
            public XmlEntity_v2 GetEntity(string name)
            {
                foreach (XmlEntity_v2 ent in handledEntities)
                {
                    if (ent.Name == name)
                        return new XmlEntity_v2(ent.Name, ent.Type, ent.Character);
                }

                XmlEntity_v2 ret = new XmlEntity_v2(name);
                ret.Type = EntityRepresentationType.RentaZoTag;
                ret.Character = -1;

                int key = -1;

                for (int i = 0; i < supportedEntityGroupes.Count; i++)
                {

                    XmlEntityGroupes group = (XmlEntityGroupes)supportedEntityGroupes[i];
                    switch (group)
                    {
                        case XmlEntityGroupes.XMLPredefined:
                            key = XMLPredefined.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.HTMLSymbol:
                            key = HTMLSymbol.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.HTMLSpecial:
                            key = HTMLSpecial.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.HTMLLatin1:
                            key = HTMLLatin1.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.ISOAMSAAddedMathSymbols_Arrows:
                            key = ISOAMSAArrows.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators:
                            key = ISOAMSBBinaryOperators.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.ISOAMSCAddedMathSymbols_Delimiters:
                            key = ISOAMSCDelimiters.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.ISOAMSNAddedMathSymbols_NegatedRelations:
                            key = ISOAMSNNegatedRelations.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary:
                            key = ISOAMSOOrdinary.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.ISOAMSRAddedMathSymbols_Relations:
                            key = ISOAMSRRelations.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.ISOTECHGeneralTechnical:
                            key = ISOTECH.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.ISOPUBPublishing:
                            key = ISOPUB.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.ISODIADiacriticalMarcs:
                            key = ISODIA.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.ISONUMNumericAndLineDrawing:
                            key = ISONUM.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.MMLALIASMathMLAliases:
                            key = MMLALIAS.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                        case XmlEntityGroupes.MMLEXTRAMathMLAdditions:
                            key = MMLEXTRA.getEntity(name);
                            if (key != -1)
                            {
                                ret.Character = key;
                                ret.Type = EntityRepresentationType.Character;
                            }
                            break;
                    }
                }

                // The starting type set above survives only when no group matched, and it is then
                // turned into InlineTag, so this path returns only Character or InlineTag
                // entities.
                if (ret.Type == EntityRepresentationType.RentaZoTag)
                    ret.Type = EntityRepresentationType.InlineTag;

                return ret;
            }

            /// <summary>
            /// Looks a code up: the first custom entity with that Character value, of any type, is
            /// returned as a copy; otherwise the first enabled group, in list order, that has a
            /// name for the code gives a character entity. Null when nothing knows the code.
            /// </summary>
            public override object GetEntity(int id)
            {
                foreach (XmlEntity_v2 ent in handledEntities)
                {
                    if (ent.Character == id)
                        return new XmlEntity_v2(ent.Name, ent.Type, ent.Character);
                }


                string key = null;

                for (int i = 0; i < supportedEntityGroupes.Count; i++)
                {

                    XmlEntityGroupes group = (XmlEntityGroupes)supportedEntityGroupes[i];
                    switch (group)
                    {
                        case XmlEntityGroupes.XMLPredefined:
                            key = XMLPredefined.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.HTMLSymbol:
                            key = HTMLSymbol.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.HTMLSpecial:
                            key = HTMLSpecial.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.HTMLLatin1:
                            key = HTMLLatin1.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.ISOAMSAAddedMathSymbols_Arrows:
                            key = ISOAMSAArrows.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators:
                            key = ISOAMSBBinaryOperators.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.ISOAMSCAddedMathSymbols_Delimiters:
                            key = ISOAMSCDelimiters.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.ISOAMSNAddedMathSymbols_NegatedRelations:
                            key = ISOAMSNNegatedRelations.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary:
                            key = ISOAMSOOrdinary.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.ISOAMSRAddedMathSymbols_Relations:
                            key = ISOAMSRRelations.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.ISOTECHGeneralTechnical:
                            key = ISOTECH.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.ISOPUBPublishing:
                            key = ISOPUB.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.ISODIADiacriticalMarcs:
                            key = ISODIA.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.ISONUMNumericAndLineDrawing:
                            key = ISONUM.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.MMLALIASMathMLAliases:
                            key = MMLALIAS.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                        case XmlEntityGroupes.MMLEXTRAMathMLAdditions:
                            key = MMLEXTRA.getEntity(id);
                            if (key != null)
                                return new XmlEntity_v2(key, EntityRepresentationType.Character, id);
                            break;
                    }
                }

                return null;
            }

            /// <summary>
            /// Counts custom entities with this code plus one for every enabled group that knows
            /// it; for example, one custom entity with 65 and two groups that know 65 give 3.
            /// </summary>
            public override int GetEntityCount(int id)
            {
                int ret = 0;

                foreach (XmlEntity_v2 ent in handledEntities)
                {
                    if (ent.Character == id)
                        ++ret;
                }


                string key = null;

                for (int i = 0; i < supportedEntityGroupes.Count; i++)
                {

                    XmlEntityGroupes group = (XmlEntityGroupes)supportedEntityGroupes[i];
                    switch (group)
                    {
                        case XmlEntityGroupes.XMLPredefined:
                            key = XMLPredefined.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.HTMLSymbol:
                            key = HTMLSymbol.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.HTMLSpecial:
                            key = HTMLSpecial.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.HTMLLatin1:
                            key = HTMLLatin1.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.ISOAMSAAddedMathSymbols_Arrows:
                            key = ISOAMSAArrows.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.ISOAMSBAddedMathSymbols_BinaryOperators:
                            key = ISOAMSBBinaryOperators.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.ISOAMSCAddedMathSymbols_Delimiters:
                            key = ISOAMSCDelimiters.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.ISOAMSNAddedMathSymbols_NegatedRelations:
                            key = ISOAMSNNegatedRelations.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.ISOAMSOAddedMathSymbols_Ordinary:
                            key = ISOAMSOOrdinary.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.ISOAMSRAddedMathSymbols_Relations:
                            key = ISOAMSRRelations.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.ISOTECHGeneralTechnical:
                            key = ISOTECH.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.ISOPUBPublishing:
                            key = ISOPUB.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.ISODIADiacriticalMarcs:
                            key = ISODIA.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.ISONUMNumericAndLineDrawing:
                            key = ISONUM.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.MMLALIASMathMLAliases:
                            key = MMLALIAS.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                        case XmlEntityGroupes.MMLEXTRAMathMLAdditions:
                            key = MMLEXTRA.getEntity(id);
                            if (key != null)
                                ++ret;
                            break;
                    }
                }

                return ret;
            }

		/// <summary>
		/// Every instance of this class reports itself as a valid XML configuration.
		/// </summary>
		public override bool IsValidXmlConfig
		{
			get { return true; }
		}

		/// <summary>
		/// The getter returns the web name of the output encoding, or of the input encoding while
		/// the output key is SameAsOriginalEncodingKey; for example, input 65001 with output -1
		/// gives "utf-8". Encoding.GetEncoding throws for a code page it does not know.
		/// </summary>
		public override string OeName
		{
			get {
				return (outputEncodingKey == XmlFilterConfiguration_v2.SameAsOriginalEncodingKey) ? 
					Encoding.GetEncoding(inputEncodingKey).WebName
					: Encoding.GetEncoding( outputEncodingKey ).WebName;  }
			// Null stores the UTF-8 code page rather than SameAsOriginalEncodingKey; any other
			// value is resolved by Encoding.GetEncoding, which throws for an unknown name. Dirty
			// is not touched here.
			set 
			{
				if (value == null)
				{
					outputEncodingKey = System.Text.Encoding.UTF8.CodePage;
					return;
				}

				outputEncodingKey = Encoding.GetEncoding( value).CodePage;
				
			}
		}

		/// <summary>
		/// Returns a new list holding the handled tag objects themselves plus two synthetic inline
		/// tags, rebuilt on every call and each with one attribute; they are not added to
		/// handledTags, so they are never saved.
		/// </summary>
		public override object TagList
		{
			get
			{
				List<XmlTag_v2> tags = new List<XmlTag_v2>();
				foreach (XmlTag_v2 t in handledTags )
				{
					tags.Add(t);
				}

				XmlTag_v2 et = new XmlTag_v2(EntityTagName);
				et.Inline = true;
				et.IsContextID = false;
				et.NonTranslated = false;
				et.WSHandling = WSHandlingType.Inherit;
				et.AddAttribute(new XmlAttribute_v2(EntityAttributeName));
				tags.Add(et);

				et = new XmlTag_v2(InlineNonTransTagName);
				et.Inline = true;
				et.IsContextID = false;
				et.NonTranslated = false;
				et.WSHandling = WSHandlingType.Inherit;
				et.AddAttribute(new XmlAttribute_v2(InlineNonTransAttributeName));
				tags.Add(et);

				return tags;
			}
		}

		/// <summary>
		/// Sum of the sample files' progress maxima, meant to size the progress form used by
		/// ReadTagLists.
		/// </summary>
		internal long GetTagListUpdateMaxProgress()
		{
			long ret = 0;
			foreach (SampleFile sf in sampleFiles)
			{
				ret += sf.GetTagListUpdateMaxProgress();
			}
			return ret;
		}

		/// <summary>
		/// Same pattern as ReadTagLists, but each sample file reads its entities; it must run
		/// before PopulateEntityListFromSampleFiles.
		/// </summary>
		internal void ReadEntityLists(TaglistUpdateProcessForm tupf)
		{
			foreach (SampleFile sf in sampleFiles)
			{
				sf.ReadEntityList(tupf);
			}

			if (dtdproc == null && !string.IsNullOrEmpty(sampleDTDPath))
			{
				dtdproc = new DtdProcessor(sampleDTDPath);
			}
		}

		/// <summary>
		/// A null name or a tag that is not handled counts as not inline; the lookup is exact and
		/// case-sensitive.
		/// </summary>
		public bool IsInlineTag(string tagname )
		{
			if (tagname == null)
				return false;

			XmlTag_v2 tag = GetTag(tagname);
			if (tag == null )
				return false;

			return tag.Inline;
		}

		/// <summary>
		/// Same path formula as Save() and DeleteConfiguration: the configs folder, a backslash,
		/// the name and ".xml".
		/// </summary>
		internal static string GetConfigurationPath(string configname)
		{
			return AppPreferences.Instance.ConfigsPath + "\\" + configname + ".xml";
		}
	}
}
